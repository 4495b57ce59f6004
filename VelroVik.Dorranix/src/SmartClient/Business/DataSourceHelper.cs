/*
 * Holds a connection string for derived classes and creates a single ProcessManager for it the
 * first time the ProcessManager property is read. Later reads return the same instance.
 */
namespace VelroVik.Dorranix.SmartClient.Business
{
    using VelroVik.Framework.Business;

    public abstract class DataSourceHelper
    {
        private ProcessManager multiDatabaseProcessManager;
        private string connectionString;

        public DataSourceHelper(string connectionString)
        {
            this.connectionString = connectionString;
        }

        protected ProcessManager ProcessManager
        {
            get
            {
                // The lock keeps two threads reading the property for the first time from each
                // creating a ProcessManager.
                lock (this)
                {
                    if (this.multiDatabaseProcessManager == null)
                    {
                        this.multiDatabaseProcessManager = new ProcessManager (connectionString);
                    }

                    return this.multiDatabaseProcessManager;
                }
            }
        }
    }
}
