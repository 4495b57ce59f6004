using System.Configuration;

namespace VelroVik.Framework.Common
{
    /// <summary>
    /// The connectionStrings section of the application configuration, by name.
    /// </summary>
    public class ConnectionStringList
    {
        public string this[string name]
        {
            get
            {
                ConnectionStringSettings settings = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).ConnectionStrings.ConnectionStrings[name];
                return settings == null ? null : settings.ConnectionString;
            }
        }
    }
}
