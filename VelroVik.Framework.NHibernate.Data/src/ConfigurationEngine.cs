using System;
using System.Data;
using System.Reflection;
using System.Xml.Serialization;
using System.Configuration;

using NHibernate;
using NHibernate.Criterion;
using NHibernate.Cfg;
using Environment = NHibernate.Cfg.Environment;

using VelroVik.Framework.Data;
using VelroVik.Framework.NHibernate.Data.Resources;
using NHibernate.Dialect;
using NHibernate.Transform;
using NHibernate.SqlCommand;
using NHibernate.Engine;

namespace VelroVik.Framework.NHibernate.Data
{
    /// <summary>
    /// Provides the base configuration class to bootstrap the NHibernate engine
    /// This is the static, singleton instance that obtains the product's 
    /// configuration settings from the config file and could thus be accessed 
    /// within any context
    /// </summary>
    public class ConfigurationEngine
    {
        /// <summary>
        /// ConfigurationEngine singlenton instance
        /// </summary>
        static ConfigurationEngine instance = null;

        /// <summary>
        /// Sync routines to access singleton instance
        /// </summary>
        static readonly object syncRoot = new Object();

        /// <summary>
        /// Database connection string, all sessions carried 
        /// by this configuration enginer will use the same
        /// connection string 
        /// </summary>
        static string connectionString;

        /// <summary>
        /// Note that we're setting up the SessionFactory as a 
        /// Singleton for the entire AppDomain. This ensures
        /// that the corresponding ISessionFactory is instantiated 
        /// exactly one time in a thread safe manner.
        /// </summary>
        ISessionFactory sessionFactory;

        /// <summary>
        /// Hibernate configuration object
        /// </summary>
        global::NHibernate.Cfg.Configuration cfg;

        /// <summary>
        /// Depending on the hibernate configuration flush
        /// mode can be set on commit or on every change
        /// </summary>
        FlushMode defaultFlushMode;

        /// <summary>
        /// Feched settings will be kept in this member
        /// For future uses
        /// </summary>
        HibernateProviderData settings;

        /// <summary>
        /// singleton class to ensure only one instance
        /// </summary>
        protected ConfigurationEngine()
        {
            // Every failure here, including a missing setting, is rethrown as
            // NHibernateConfigurationException, and because this runs inside a static initializer
            // the caller sees it wrapped in a TypeInitializationException.
            try
            {
                // Get the configured hibernate settings
                settings = DataConfiguration.GetDatabaseProviderData("NHibernateDbProvider") as HibernateProviderData;

                // Fails early rather than silently picking a flush mode.
                if (settings.SessionFlushMode == HibernateProviderData.SessionFlushModeSetting.NotSet)
                    throw new Exception(Exceptions.SessionFlushModeNotSet);


                // OnCommit maps to FlushMode.Commit; every other value, which means Smart, maps to
                // FlushMode.Auto.
                defaultFlushMode = settings.SessionFlushMode == HibernateProviderData.SessionFlushModeSetting.OnCommit ? FlushMode.Commit : FlushMode.Auto;

                // In case of NHibernate.Cfg.Configuration(); dosent parses the xml file
                cfg = new global::NHibernate.Cfg.Configuration();


                // Properties.Add throws on a duplicate key, so each setting may be added only
                // once.
                cfg.Properties.Add(Environment.ConnectionProvider, settings.ConnectionProvider);
                cfg.Properties.Add(Environment.ConnectionDriver, settings.DriverClass);
                cfg.Properties.Add(Environment.Dialect, settings.Dialect);
                cfg.Properties.Add(Environment.PrepareSql, settings.PrepareSql.ToString());
                cfg.Properties.Add(Environment.ShowSql, settings.ShowSql.ToString());

                // Passed as the string "-1", like every other property value here.
                cfg.Properties.Add(Environment.MaxFetchDepth, "-1");
                cfg.Properties.Add(Environment.QuerySubstitutions, settings.QuerySubstitutions);


                // The connection string is defined by the caller in an external way
                // the hibernate configuratin file needs a definition of this value
                // If the connection string is not defined by the user, add it using the dynamic value
                if (String.IsNullOrEmpty(connectionString))
                    connectionString = settings.ConnectionString;

                // After all definitions the hibernate engine can be configured
                cfg.Properties.Add(Environment.ConnectionString, connectionString);

                // Add here all assemblies which contains the mapping information
                foreach (string assemblyName in settings.Assemblies)
                {
                    // Assembly.Load throws when the assembly cannot be found, so the null check
                    // below is a guard only; the exception is still wrapped by the catch.
                    Assembly assembly = Assembly.Load(assemblyName);

                    if (assembly == null)
                        throw new ConfigurationErrorsException(
                          String.Format(Exceptions.AssemblyNotLoaded, assemblyName));

                    cfg.AddAssembly(assembly);
                }
                // Must come after every property and mapping assembly has been added, because the
                // factory is built from the configuration as it stands at this point.
                sessionFactory = cfg.BuildSessionFactory();
            }
            catch (Exception ex)
            {
                throw new NHibernateConfigurationException(ex);
            }
        }

        /// <summary>
        /// Singleton class
        /// This data base configuration enginer (NHibernate) will be initialized only once
        /// for a specific application domain.
        /// Whether a static root exists, no instance will be created but a fine view of data 
        /// base engine and configuration eviroment will be presented
        /// </summary>
        public static ConfigurationEngine Instance
        {
            get
            {
                // The nested class builds the engine the first time Instance is read, once per
                // AppDomain, with its thread safety coming from CLR type initialization.
                return instance = NestedLazyInitializedSingleton.instance;
            }
        }

        /// <summary>
        /// Member that allows the caller to access the nhibernate session
        /// configuration factory 
        /// </summary>
        public ISessionFactory Factory
        {
            get { return sessionFactory; }
        }

        /// <summary>
        /// Returns the configured database engine for the current configuration file.
        /// This is useful to specify data source private command execution, it means because
        /// every system has their own SQL domain language.
        /// </summary>
        public WellKnownDatabaseEngines DatabaseEngine
        {
            get
            {
                // Matched by substring of the lowercased dialect class name, so any dialect name
                // containing "oracle" or "mssql" is recognised; everything else is Unkown.
                string dataBaseName = ((ISessionFactoryImplementor)Factory).Dialect.GetType().Name.ToLower();

                if (dataBaseName.Contains("oracle"))
                        return WellKnownDatabaseEngines.Oracle;
              
                if (dataBaseName.Contains("mssql"))
                    return WellKnownDatabaseEngines.SqlServer;
                
                return WellKnownDatabaseEngines.Unkown;
            }
        }

        /// <summary>
        /// This connection string will be used to access the database during
        /// the hole application life cicle (Domain), the caller can specify
        /// the connection string in a normal way when the host opens database
        /// connection or initialize the class
        /// </summary>
        public static string ConnectionString
        {
            get { return ConfigurationEngine.connectionString; }
            set
            {
              // Instance assigns the static field instance, so once the engine is built a new
              // connection string is refused.
              if (instance != null)
                    throw new Exception(Resources.Exceptions.NHibernateAlreadyLoaded);

                ConfigurationEngine.connectionString = value;
            }
        }

        /// <summary>
        /// A simple configuration for the given domain defined in the calss constructo, load the mapping files 
        /// into in the session factory, and based on the configurated flus mode open a session
        /// </summary>
        /// <returns>new db nhibernate session</returns>
        internal ISession CreateSession()
        {
            // Every session gets the flush mode chosen once at startup.
            ISession session = sessionFactory.OpenSession();
            session.FlushMode = defaultFlushMode;
            return session;
        }

        /// <summary>
        /// This property defines the database session isolation level
        /// this means the database behavior for concurrent row access when
        /// the session needs to lock the rows for a transaction
        /// </summary>
        public IsolationLevel IsolationLevel
        {
            // Maps the provider setting to System.Data.IsolationLevel and falls back to
            // ReadCommitted when settings are missing or hold an unknown value.
            get
            {
                // The XML settings is wrong, allways return the default settings for safty reasons
                try
                {
                    if (settings == null)
                        return IsolationLevel.ReadCommitted;

                    if (settings.TransactionIsolation == HibernateProviderData.IsolationLevel.ReadCommitted)
                        return IsolationLevel.ReadCommitted;

                    if (settings.TransactionIsolation == HibernateProviderData.IsolationLevel.ReadUncommitted)
                        return IsolationLevel.ReadUncommitted;
                }
                catch { }

                return IsolationLevel.ReadCommitted;
            }
        }

        /// <summary>
        /// configuration access to the row metadata object
        /// </summary>
        public global::NHibernate.Cfg.Configuration Configuration
        {
            get
            {
                return cfg;
            }
        }

        /// <summary>
        ///  Lazy holder of the singleton instance
        /// </summary>
        class  NestedLazyInitializedSingleton
        {

            /// <summary>
            /// The explicit static constructor keeps the type from being marked beforefieldinit, so
            /// the instance is built only on first access and not at some earlier time.
            /// </summary>
            static NestedLazyInitializedSingleton()
            {
             }

            /// <summary>
            /// This member will be initialized only once when the static NestedLazyInitializedSingleton
            /// class initialized for first time
            /// </summary>
            internal static readonly ConfigurationEngine instance = 
                new ConfigurationEngine();
        }

    }
}
