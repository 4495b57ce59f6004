namespace VelroVik.Framework.Compression
{
    /// <summary>
    /// Trade-off between speed and size, as System.IO.Compression names it.
    /// </summary>
    public enum CompressionLevel
    {
        Optimal = 0,
        Fastest = 1,
        NoCompression = 2
    }
}
