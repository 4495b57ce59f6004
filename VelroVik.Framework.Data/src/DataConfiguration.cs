/*
 * Looks up a database provider's configuration entry by name in the settings section registered as
 * Data. It throws a general Exception instead of returning null when no entry matches.
 */
using System;

using VelroVik.Framework.Configuration;

namespace VelroVik.Framework.Data
{
    public sealed class DataConfiguration
    {
        private const string CfgSectionName = DataSettings.SectionName;

        /// <summary>
        /// The private constructor means the class is only used through its static method.
        /// </summary>
        private DataConfiguration()
        {
        }

        public static DatabaseProviderData GetDatabaseProviderData(string dataProviderName) 
        {
            DataSettings section = ConfigurationFactory.GetSettings(CfgSectionName) as DataSettings;
            DatabaseProviderData data = section.GetDatabaseProviderData(dataProviderName);

            if (data == null) 
            {
                throw new Exception("Data is null");
            }

            return data;
        }
    }
} 
