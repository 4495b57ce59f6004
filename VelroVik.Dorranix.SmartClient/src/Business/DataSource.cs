/*
 * Base class for database-backed services. It stores the connection string and lazily creates one
 * ProcessManager per instance, which subclasses use to run their business flows.
 */
using VelroVik.Framework.Business;

namespace VelroVik.Dorranix.SmartClient.Business
{
    public abstract class DataSource
    {
        private ProcessManager _multiDatabaseProcessManager;
        protected string ConnectionString;

        protected DataSource(string connectionString)
        {
            ConnectionString = connectionString;
        }

        protected ProcessManager ProcessManager
        {
            get
            {
                // Locking on the instance stops two concurrent first callers from each creating a
                // manager for the same object.
                lock (this)
                {
                    if (_multiDatabaseProcessManager == null)
                        _multiDatabaseProcessManager = new ProcessManager(ConnectionString);
                    return _multiDatabaseProcessManager;
                }
            }
        }
    }
}
