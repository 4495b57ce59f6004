namespace Mivenix.Mappings
{
    /// <summary>
    /// Initializes the object mappings.
    /// </summary>
    public static class MappingInit
    {
        #region Public Methods

        /// <summary>
        /// Initialize the object mappings.  Returns true upon success.
        /// </summary>
        /// <returns>True.</returns>
        public static bool Init()
        {
            // Registers no mappings and has no failure path, so callers checking the result always
            // see true.
            return true;
        }

        #endregion
    }
}
