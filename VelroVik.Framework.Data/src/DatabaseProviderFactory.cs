/*
 * Creates IDataProvider instances through ProviderFactory. It overrides the configuration hook to
 * supply each provider's entry from the Data section.
 */
using VelroVik.Framework.Configuration;

namespace VelroVik.Framework.Data
{
    public class DatabaseProviderFactory : ProviderFactory
    {
        public IDataProvider GetDatabaseProvider(string provider)
        {
            // The cast throws InvalidCastException if the created object doesn't implement
            // IDataProvider.
            return (IDataProvider)base.CreateInstance(provider);
        }

        protected override ProviderData GetConfigurationData(string provider)
        {
            return DataConfiguration.GetDatabaseProviderData(provider);
        }
    }
} 
