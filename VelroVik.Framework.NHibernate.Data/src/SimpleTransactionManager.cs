using System;
using System.Data;

namespace VelroVik.Framework.NHibernate.Data
{
    /// <summary>
    /// Owns a local transaction on the given connection and allows at most one open transaction at
    /// a time.
    /// </summary>
    internal class SimpleTransactionManager: ITransactionManager, IDisposable
    {
        /// <summary>
        /// Transaction object for database connection
        /// </summary>
        private IDbTransaction transaction = null;

        /// <summary>
        /// Database conexiton comes from database session object
        /// </summary>
        private IDbConnection connection = null;

        public SimpleTransactionManager(IDbConnection connection)
        {
            this.connection = connection;
        }
        /// <summary>
        /// Attaches the command to the current transaction
        /// </summary>
        /// <param name="command">Command to be enlisted</param>
        public void EnlistDbCommand(IDbCommand command)
        {
            // Sets null when no transaction has begun, and the command then runs outside any
            // transaction.
            command.Transaction = transaction;
        }

        /// <summary>
        /// Begin a database data provider transaction, in case of Microsoft SQL Server
        /// this method uses and execute the command BEGIN TRANSACTION
        /// </summary>
        public void BeginTransaction()
        {
            // A second Begin without a Commit or Rollback in between throws instead of nesting.
            if (transaction == null)
                transaction = connection.BeginTransaction();
            else
                throw new Exception("Begin transaction exception");
        }

        /// <summary>
        ///  Begin a database data provider transaction, using an isolation level
        /// </summary>
        /// <param name="isolationLevel">This parameter defines the transaction isolation level</param>
        public void BeginTransaction(IsolationLevel isolationLevel)
        {
            if (transaction == null)
                transaction = connection.BeginTransaction(isolationLevel);
            else
                throw new Exception("Begin transaction exception with isolation level");
        }

        /// <summary>
        /// This method commit all queued commellands from the beginning of this transaction
        /// this works in Microsoft SQL Server with the comand COMMIT TRANSACTION
        /// </summary>
        public void Commit()
        {
            // Throws when no transaction was begun.
            if (transaction != null)
                transaction.Commit();
            else
                throw new Exception("On commit transaction is not started");

            // Commit success frees the slot so BeginTransaction can be called again; if Commit
            // throws, the transaction stays referenced.
            transaction.Dispose();
            transaction = null;
        }

        /// <summary>
        ///  This method discards all queued commands from the beginning of this transaction
        /// this works in Microsoft SQL Server with the comand ROLLBACK TRANSACTION
        /// </summary>
        public void Rollback()
        {
            // Throws when no transaction was begun.
            if (transaction != null)
                transaction.Rollback();
            else
                throw new Exception("Rollback failed");

            transaction.Dispose();
            transaction = null;
        }

        /// <summary>
        /// Property to know if a transaction was started
        /// </summary>
        public bool WasTransactionStarted
        {
            // Becomes false again after a Commit or Rollback.
            get { return transaction != null; }
        }

        /// <summary>
        /// Dispose original transaction, this will be called only if user no
        /// calls to commit or rolback
        /// </summary>
        public void Dispose()
        {
            // Suppress finalization should be called in this point, but, be carefull
            // the caller can call multple times to the dispose, in this method will be called
            // many times
            if (transaction != null)
                transaction.Dispose();
        }
    }
}
