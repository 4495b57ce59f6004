/*
 * Abstract base for a database provider's configuration entry. It adds to ProviderData a
 * connection setting that holds either a literal connection string or a reference to a named
 * platform connection string.
 */
using System.Xml.Serialization;

using VelroVik.Framework.Common;
using VelroVik.Framework.Configuration;

namespace VelroVik.Framework.Data
{
    [XmlRoot("DatabaseProvider")]
    public abstract class DatabaseProviderData : ProviderData
    {
        /// <summary>
        /// This prefix marks the stored value as a reference to a named connection string rather
        /// than a literal one.
        /// </summary>
        private const string ConnectionStringSectionReference = "connection-ref:";

        private string connectionKey;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor on the types it deserializes.
        /// </summary>
        public DatabaseProviderData()
        {
        }

        protected DatabaseProviderData(string name)
            : base(name)
        {
        }

        [XmlElement("ConnectionString")]
        public string ConnectionData
        {
            get { return connectionKey; }
            set { connectionKey = value; }
        }

        /// <summary>
        /// XmlIgnore keeps this resolved value out of the XML, so only ConnectionData is stored.
        /// </summary>
        [XmlIgnore]
        public string ConnectionString
        {
            get
            {
                // For example, "connection-ref:Main" has its 15-character prefix stripped and
                // returns Platform.Current.ConnectionStrings["Main"]. Any other value comes back
                // unchanged.
                if (connectionKey.StartsWith(ConnectionStringSectionReference))
                {
                    string connSection = connectionKey.Substring(ConnectionStringSectionReference.Length);
                    return Platform.Current.ConnectionStrings[connSection];
                }
                else
                {
                    return connectionKey;
                }
            }
        }
    }
} 
