namespace VelroVik.Framework.Common.Helpers
{
    /// <summary>
    /// How an association path is fetched with its owner.
    /// </summary>
    public enum FetchStyle
    {
        Join,
        Select
    }
}
