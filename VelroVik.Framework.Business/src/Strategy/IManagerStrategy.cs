using System;
namespace VelroVik.Framework.Business.Strategy
{
	/// <summary>
	/// Defines interface of transaction manager used by ProcessManager.
	/// </summary>
	interface IManagerStrategy : IDisposable
	{
		/// <summary>
		/// Define set method to attach manager.
		/// </summary>
		/// <param name="manager">Manager to attach</param>
		void SetManager(ProcessManager manager);
		/// <summary>
		/// It's executed before bisiness process execution.
		/// </summary>
		void BeforeExecution();
		/// <summary>
		/// It's executed after buisines proces execution.
		/// </summary>
		void AfterExecution();
		/// <summary>
		/// Execution ended. Whether it was successfull or not.
		/// </summary>
		/// <param name="hasErrors">Does execution had some errors?</param>
		void ExecutionEnded(bool hasErrors);
		/// <summary>
		/// Forces rollback as root transaction.
		/// </summary>
		void VoteForcedRollback();
		/// <summary>
		/// Writes pending changes to the database without ending the transaction.
		/// </summary>
		void FlushChanges();
		/// <summary>
		/// Ends the long-running flow; the other strategies throw here because they cannot.
		/// </summary>
		void EndLongRunningFlow();
        /// <summary>
        /// Access current databas session.
        /// </summary>
        VelroVik.Framework.NHibernate.Data.DatabaseSession CurrentSession
        {
            get;
        }
        /// <summary>
        /// Did ProcessManager had some errors?
        /// </summary>
        bool HasErrors
        {
            get;
        }
    }
}
