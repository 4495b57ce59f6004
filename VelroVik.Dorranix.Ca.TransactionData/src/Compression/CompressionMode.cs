namespace VelroVik.Framework.Compression
{
    /// <summary>
    /// Format of compressed data; None leaves the data as it is.
    /// </summary>
    public enum CompressionMode
    {
        None = 0,
        Deflate = 1,
        GZip = 2
    }
}
