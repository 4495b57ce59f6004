using System;
using System.Xml.Serialization;
using VelroVik.Framework.Data;

namespace VelroVik.Framework.NHibernate.Data
{
    /// <summary>
    /// This class carry hibernate settings from configure file to a strong type instance
    /// </summary>
    [XmlRoot("DatabaseProvider")]
    public class HibernateProviderData : DatabaseProviderData 
    {

        private string connectionProvider;
        private string driverClass;
        private string dialect;
        private bool showSql;
        private bool useOuterJoin;
        private bool prepareSql;
        /// <summary>
        /// Default maps the literals true and false to 1 and 0 in generated SQL; a configured value
        /// replaces the whole string rather than adding to it.
        /// </summary>
        private string querySubstitutions="true=1, false=0";
        /// <summary>
        /// Stays null when the config file has no Assemblies element, and the engines then fail on
        /// iterating it, so at least an empty list must be present.
        /// </summary>
        private string[] assemblies;
        /// <summary>
        /// NotSet is the default on purpose: both configuration engines refuse to start while the
        /// flush mode is still NotSet, so the setting must be given explicitly.
        /// </summary>
        private SessionFlushModeSetting sessionFlushMode = SessionFlushModeSetting.NotSet;
        /// <summary>
        /// ReadCommitted is the fallback value, and ConfigurationEngine.IsolationLevel also returns
        /// it for any unrecognised setting.
        /// </summary>
        private IsolationLevel isolationLevel = IsolationLevel.ReadCommitted;

        /// <summary>
        /// Provider type to connect with a database, SQL server, Oracle, Odbc, etc.
        /// </summary>
        [XmlElement(ElementName = "ConnectionProvider")]
        public string ConnectionProvider
        {
            get
            {
                return connectionProvider;
            }

            set
            {
                connectionProvider = value;
            }

        }

        /// <summary>
        /// Specific class which implements some engine functionalities
        /// </summary>
        [XmlElement(ElementName = "DriverClass")]
        public string DriverClass
        {
            get
            {
                return driverClass;
            }

            set
            {
                driverClass = value;
            }

        }

        /// <summary>
        /// The database engine to be used
        /// </summary>
        [XmlElement(ElementName = "Dialect")]
        public string Dialect
        {
            get
            {
                return dialect;
            }

            set
            {
                dialect = value;
            }

        }

        /// <summary>
        /// true for print SQL stantent to stdio,
        /// useful for debugging
        /// </summary>
        [XmlAttribute("showSql")]
        public bool ShowSql
        {
            get
            {
                return showSql;
            }

            set
            {
                showSql = value;
            }

        }

        /// <summary>
        /// Defines if internally will be used "Outer join"
        /// </summary>
        [XmlAttribute("useOuterJoin")]
        public bool UseOuterJoin
        {
            get
            {
                return useOuterJoin;
            }

            set
            {
                useOuterJoin = value;
            }

        }

        /// <summary>
        /// Defines if the SQL code wil be preprared (optimized)
        /// </summary>
        [XmlAttribute("prepareSql")]
        public bool PrepareSql
        {
            get
            {
                return prepareSql;
            }

            set
            {
                prepareSql = value;
            }

        }

        /// <summary>
        /// Query transformation operation for default nhibernate
        /// </summary>
        public string QuerySubstitutions
        {
            get { return querySubstitutions; }
            set { querySubstitutions = value; }
        }


        /// <summary>
        /// This is a list of assemblies which carries mapping files for
        /// this framework context wiil be initialized (defined by caller)
        /// </summary>
        [XmlArray("Assemblies"),
        XmlArrayItem(ElementName = "Assembly", Type = typeof(string))]
        public string[] Assemblies
        {
            get
            {
                return assemblies;
            }

            set
            {
                assemblies = value;
            }

        }

        /// <summary>
        ///  This framewok extends also a simple view of database system, this ignores the Typename defined in Xml
        /// </summary>
        [XmlIgnore]
        public override  string TypeName
        {
            get
            {
                // Always empty and the setter discards its value, so any TypeName given in the XML
                // has no effect for this provider.
                return String.Empty;
            }

            set
            {
            }
        }


        /// <summary>
        /// Specify the mode of flush on commit to be configurated
        /// </summary>
        public SessionFlushModeSetting SessionFlushMode
        {
            get
            {
                return sessionFlushMode;
            }

            set
            {
                sessionFlushMode = value;
            }
        }

        /// <summary>
        /// Isolation level of transactions, this can affect execution process
        /// depending on isolation levels you can miss or get dirty rows
        /// </summary>
        public IsolationLevel TransactionIsolation
        {
            get { return isolationLevel; }
            set { isolationLevel = value; }
        }

        /// <summary>
        /// Defines flush mode
        /// </summary>
        public enum SessionFlushModeSetting
        {
            /// <summary>
            /// Must stay first so that an absent setting deserializes to NotSet and is caught at
            /// startup.
            /// </summary>
            NotSet,
            /// <summary>
            /// Smart maps to NHibernate FlushMode.Auto; any value other than OnCommit or NotSet
            /// does the same.
            /// </summary>
            Smart,
            OnCommit
        }

        /// <summary>
        /// Defines transaction isolation level configuration
        /// </summary>
        public enum IsolationLevel
        {
            /// <summary>
            /// Listed first, so it is the value taken when nothing is configured.
            /// </summary>
            ReadCommitted,
            ReadUncommitted
        }


        /// <summary>
        /// Simple constructor
        /// </summary>
        public HibernateProviderData() { }
    }


}
