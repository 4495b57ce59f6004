namespace VelroVik.Framework.Common.Helpers
{
    /// <summary>
    /// An association path fetched in the given style.
    /// </summary>
    public class FetchedPath
    {
        public string Path { get; set; }

        public FetchStyle FetchStyle { get; set; }
    }
}
