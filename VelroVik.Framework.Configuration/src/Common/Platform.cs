namespace VelroVik.Framework.Common
{
    /// <summary>
    /// Access point to the services of the hosting platform.
    /// </summary>
    public class Platform
    {
        private static readonly Platform current = new Platform();

        private readonly LocalScope localScope = new LocalScope();

        private readonly ConnectionStringList connectionStrings = new ConnectionStringList();

        public static Platform Current
        {
            get { return current; }
        }

        /// <summary>
        /// Values kept for the executing thread only.
        /// </summary>
        public LocalScope LocalScope
        {
            get { return localScope; }
        }

        /// <summary>
        /// The connection strings of the application configuration.
        /// </summary>
        public ConnectionStringList ConnectionStrings
        {
            get { return connectionStrings; }
        }
    }
}
