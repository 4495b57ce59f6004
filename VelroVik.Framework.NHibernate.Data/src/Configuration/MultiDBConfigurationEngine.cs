using System;
using System.Collections;
using System.Data;
using System.Reflection;
using System.Threading;
using System.Xml.Serialization;
using System.Configuration;
using System.Web;

using NHibernate;
using NHibernate.Criterion;
using NHibernate.Cfg;
using Environment = NHibernate.Cfg.Environment;

using VelroVik.Framework.Data;
using VelroVik.Framework.NHibernate.Data.Resources;
using NHibernate.Dialect;

namespace VelroVik.Framework.NHibernate.Data.Configuration
{
    /// <summary>
    /// Provides the base configuration class to bootstrap the NHibernate engine
    /// This is the static, singleton instance that obtains the product's 
    /// configuration settings from the config file and could thus be accessed 
    /// within any context
    /// </summary>
    public class MultiDBConfigurationEngine
    {
        /// <summary>
        /// MultiDBConfigurationEngine singlenton instance
        /// </summary>
        static volatile MultiDBConfigurationEngine instance = null;

        /// <summary>
        /// Note that we're setting up the SessionFactory as a 
        /// Singleton for the entire AppDomain. This ensures
        /// that the corresponding ISessionFactory is instantiated 
        /// exactly one time in a thread safe manner.
        /// </summary>
        ThreadLocal<ISessionFactory> currentSessionFactory = new ThreadLocal<ISessionFactory>();

        /// <summary>
        /// Depending on the hibernate configuration flush
        /// mode can be set on commit or on every change
        /// </summary>
        FlushMode defaultFlushMode;

        /// <summary>
        /// Raw table; it is only accessed through the synchronized wrapper below.
        /// </summary>
        Hashtable sessionFactoryTable = new Hashtable();
        Hashtable sessionFactoryDict = null;
    

        /// <summary>
        /// singleton class to ensure only one instance
        /// </summary>
        protected MultiDBConfigurationEngine()
        {
            sessionFactoryDict = Hashtable.Synchronized(sessionFactoryTable);             
        }

        public static MultiDBConfigurationEngine Instance
        {
            get
            {
                // Double-checked locking, with the field marked volatile so that other threads see
                // a fully built instance.
                if (instance == null)
                {
                    // Locks on the Type object, the same lock that MethodImplOptions.Synchronized
                    // takes for static methods of this type.
                    lock (typeof(MultiDBConfigurationEngine))
                    {
                        if (instance == null)
                        {
                            instance = new MultiDBConfigurationEngine();
                        }
                    }

                }

                return instance;
            }
        }

      

        /// <summary>
        /// Member that allows the caller to access the nhibernate session
        /// configuration factory 
        /// </summary>
        public ISessionFactory Factory
        {
            get { return currentSessionFactory.Value;  }
        }

        /// <summary>
        /// Reflects whichever factory the most recent CreateSession used, and throws if no session
        /// has been created yet.
        /// </summary>
        public WellKnownDatabaseEngines DatabaseEngine
        {
            get
            {
                string dataBaseName = ((global::NHibernate.Engine.ISessionFactoryImplementor)Factory).Dialect.GetType().Name.ToLower();

                if (dataBaseName.Contains("oracle"))
                        return WellKnownDatabaseEngines.Oracle;
              
                if (dataBaseName.Contains("mssql"))
                    return WellKnownDatabaseEngines.SqlServer;
                
                return WellKnownDatabaseEngines.Unkown;
            }
        }

        /// <summary>
        /// Synchronized on the instance, so only one thread at a time looks up or builds a factory;
        /// without it, two threads could build the same factory and the second Add would throw on
        /// the duplicate key.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        internal ISession CreateSession(string connectionString)
        {
            ISessionFactory factory = null;

            // One factory per distinct connection string, with the exact string used as key; two
            // strings that differ only in spacing or order get separate factories.
            if (sessionFactoryDict.ContainsKey(connectionString))
                factory = (ISessionFactory) sessionFactoryDict[connectionString];
            else
            {
                factory = CreateSessionFactory(connectionString);
            }

            // Store the curren session factory of this thread
            currentSessionFactory.Value = factory;

            ISession session = factory.OpenSession();
            // defaultFlushMode is set only when a factory is built, so it holds the most recently
            // configured value.
            session.FlushMode = defaultFlushMode;
            return session;
        }

        private ISessionFactory CreateSessionFactory(string connectionString)
        {
            try
            {
                // Get the configured hibernate settings
                HibernateProviderData settings = DataConfiguration.GetDatabaseProviderData("NHibernateDbProvider") as HibernateProviderData;

                // Settings are read again for each new connection string, so the other settings
                // are shared across factories.
                if (settings.SessionFlushMode == HibernateProviderData.SessionFlushModeSetting.NotSet)
                    throw new Exception(Exceptions.SessionFlushModeNotSet);

                // Stored on the instance rather than per factory; it applies to sessions of every
                // connection string.
                defaultFlushMode = settings.SessionFlushMode == HibernateProviderData.SessionFlushModeSetting.OnCommit ? FlushMode.Commit : FlushMode.Auto;

                // In case of NHibernate.Cfg.Configuration(); dosent parses the xml file
                global::NHibernate.Cfg.Configuration cfg = new global::NHibernate.Cfg.Configuration();


                cfg.Properties.Add(Environment.ConnectionProvider, settings.ConnectionProvider);
                cfg.Properties.Add(Environment.ConnectionDriver, settings.DriverClass);
                cfg.Properties.Add(Environment.Dialect, settings.Dialect);
                cfg.Properties.Add(Environment.PrepareSql, settings.PrepareSql.ToString());
                cfg.Properties.Add(Environment.ShowSql, settings.ShowSql.ToString());

                cfg.Properties.Add(Environment.MaxFetchDepth, "-1");
                cfg.Properties.Add(Environment.QuerySubstitutions, settings.QuerySubstitutions);

                // After all definitions the hibernate engine can be configured
                cfg.Properties.Add(Environment.ConnectionString, connectionString);

                // Add here all assemblies which contains the mapping information
                foreach (string assemblyName in settings.Assemblies)
                {
                    Assembly assembly = Assembly.Load(assemblyName);

                    if (assembly == null)
                        throw new ConfigurationErrorsException(
                          String.Format(Exceptions.AssemblyNotLoaded, assemblyName));

                    cfg.AddAssembly(assembly);
                }

                ISessionFactory factory = cfg.BuildSessionFactory();
                // Cached only after a successful build, so a failed build is tried again on the
                // next call.
                sessionFactoryDict.Add(connectionString, factory);
                return factory;
                
            }
            catch (Exception ex)
            {
                // Wraps every failure, including a duplicate key, as
                // NHibernateConfigurationException.
                throw new NHibernateConfigurationException(ex);
            }
        }

        /// <summary>
        /// This property defines the database session isolation level
        /// this means the database behavior for concurrent row access when
        /// the session needs to lock the rows for a transaction
        /// </summary>
        public System.Data.IsolationLevel IsolationLevel
        {
            get
            {
                // Fixed at ReadCommitted; the TransactionIsolation setting has no effect here.
                return System.Data.IsolationLevel.ReadCommitted;
            }
        }

   
    }
}
