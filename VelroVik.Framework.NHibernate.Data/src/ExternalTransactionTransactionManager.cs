using System;
using System.Data;

namespace VelroVik.Framework.NHibernate.Data
{
    /// <summary>
    /// Simple transaction for data provider
    /// </summary>
    internal class ExternalTransactionTransactionManager : ITransactionManager, IDisposable
    {
        /// <summary>
        /// Transaction object for database connection
        /// </summary>
        private IDbTransaction transaction = null;

        /// <summary>
        /// The transaction is created by the caller and stays owned by the caller; this manager
        /// never begins or disposes it.
        /// </summary>
        public ExternalTransactionTransactionManager(IDbTransaction transaction)
        {
            this.transaction = transaction;
        }
        /// <summary>
        /// Attaches the command to the external transaction
        /// </summary>
        /// <param name="cmd">Command to be enlisted</param>
        public void EnlistDbCommand(IDbCommand cmd)
        {
            // Every command joins the caller's transaction until Commit or Rollback clears it.
            cmd.Transaction = transaction;
        }

        /// <summary>
        /// In this special configuration with a transaction created by caller
        /// the implementation pass the responsabilty to the external process, this
        /// special type of user intervention
        /// </summary>
        void ITransactionManager.BeginTransaction()
        {
            // No code here, this is an special conigiration 
            // the caller in charge for managin the transaction
        }

        /// <summary>
        /// The transaction is created by the caller, nothing to begin here
        /// </summary>
        /// <param name="isolationLevel">Ignored isolation level</param>
        void ITransactionManager.BeginTransaction(IsolationLevel isolationLevel)
        {
            // No code here, this is an special conigiration 
            // the caller in charge for managin the transaction
        }

        /// <summary>
        /// This method commit all queued commellands from the beginning of this transaction
        /// this works in Microsoft SQL Server with the comand COMMIT TRANSACTION
        /// </summary>
        public void Commit()
        {
            // Throws NullReferenceException on a second Commit or Rollback, because the reference
            // is cleared after the first.
            transaction.Commit();

            // Destroy reference
            transaction = null;
        }

        /// <summary>
        ///  This method discards all queued commands from the beginning of this transaction
        /// this works in Microsoft SQL Server with the comand ROLLBACK TRANSACTION
        /// </summary>
        public void Rollback()
        {
            transaction.Rollback();

            // Destroy reference
            transaction = null;
        }

        /// <summary>
        /// Property to know if a transaction was started
        /// </summary>
        public bool WasTransactionStarted
        {
            get { return transaction != null; }
        }

        /// <summary>
        /// Left empty because the caller owns the transaction and disposes it.
        /// </summary>
        public void Dispose()
        {
            

        }
    }
}
