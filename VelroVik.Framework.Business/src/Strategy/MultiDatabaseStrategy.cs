using System;
using VelroVik.Framework.NHibernate.Data;

namespace VelroVik.Framework.Business.Strategy
{
	/// <summary>
	/// Provides transaction management in independent context. (Always new transaction.)
	/// </summary>
	class MultiDatabaseStrategy : IManagerStrategy
	{
		#region Private members
		/// <summary>
		/// Reference to process manager
		/// </summary>
		private ProcessManager manager = null;
		/// <summary>
		/// Database transaction.
		/// </summary>
		private DatabaseSession session = null;
		/// <summary>
		/// Was last execution successful?
		/// </summary>
		private bool lastExecuteHadErrors = false;
        /// <summary>
        /// Connection string to database.
        /// </summary>
        private string connectionString;

		#endregion

        /// <summary>
        /// Strategy constructor.
        /// </summary>
        /// <param name="connectionString">Database connection settings.</param>
		public MultiDatabaseStrategy( string connectionString )
		{
            this.connectionString = connectionString;
		}

		#region IManagerStrategy Members
		public void SetManager(ProcessManager manager)
		{
			this.manager = manager;
		}

		public void VoteForcedRollback()
		{
			this.session.VoteForcedRollback();
		}

		/// <summary>
		/// A new session on the given connection string is opened for every flow, because
		/// ExecutionEnded always closes it and sets it to null.
		/// </summary>
		public void BeforeExecution()
		{
			if (session == null)
                session = DatabaseSessionFactory.GetNewSession(connectionString);
			this.session.BeginTransaction();
			this.lastExecuteHadErrors = false;
		}

		public void AfterExecution()
		{
			if (!this.HasErrors)
				this.session.FlushChanges();
		}

		public void ExecutionEnded(bool hasErrors)
		{
			// A forced rollback vote from any process wins over a flow that ended without an
			// exception.
			this.lastExecuteHadErrors = (hasErrors || this.session.IsForcedRollback);
			try
			{
				if (this.lastExecuteHadErrors)
					this.session.Rollback();
				else
					this.session.Commit();
			}
			finally
			{
				// The session is closed after either outcome, even a failed one, so the next
				// BeforeExecution opens a fresh one.
				this.session.CloseSession();
				this.session = null;
			}
		}

		public void FlushChanges()
		{
			this.session.FlushChanges();
		}

		public void EndLongRunningFlow()
		{
            throw new Exception("Cannot end longrunning");
		}

		public DatabaseSession CurrentSession
		{
			get { return this.session; }
		}

		public bool HasErrors
		{
			// While a flow is running the session's vote is used; after it ends only the stored
			// outcome of the last flow remains.
			get { return (this.session != null ? this.session.IsForcedRollback : this.lastExecuteHadErrors); }
		}

		public void Dispose()
		{
			if (this.session != null)
			{
				this.session.CloseSession();
				this.session.Dispose();
				this.session = null;
			}
		}
		#endregion
	}
}
