/*
 * XML-serializable settings section that holds the database provider entries read from
 * DatabaseProviders/DatabaseProvider elements, and finds an entry by name for DataConfiguration.
 */
using System.Xml.Serialization;

using VelroVik.Framework.Settings;

namespace VelroVik.Framework.Data
{
    [XmlRoot("Data")]
    public class DataSettings : ISettings
    {
        /// <summary>
        /// DataConfiguration looks this section up by this name.
        /// </summary>
        public const string SectionName = "Data";

        private DatabaseProviderData[] databaseProviders;

        [XmlArrayItem(ElementName = "DatabaseProvider", Type = typeof(DatabaseProviderData))]
        [XmlArray(ElementName = "DatabaseProviders")]
        public DatabaseProviderData[] DatabaseProviders
        {
            get { return databaseProviders; }
            set { databaseProviders = value; }
        }

        /// <summary>
        /// Linear search in array order, comparing Name with case-sensitive string equality. The
        /// first match wins, so a later entry with a duplicate name is never returned. Returns null
        /// when no name matches.
        /// </summary>
        public DatabaseProviderData GetDatabaseProviderData(string providerName)
        {
            foreach (DatabaseProviderData data in databaseProviders)
            {
                if (data.Name == providerName)
                    return data;
            }

            return null;
        }
    }
} 
