/*
 * Runs each business flow in its own transaction. BeforeExecution opens or reuses a session and
 * begins a transaction, and AfterExecution flushes unless a rollback was voted. ExecutionEnded
 * then commits or rolls back, closes the session and drops it.
 */
using System;
using VelroVik.Framework.NHibernate.Data;

namespace VelroVik.Framework.Business.Strategy
{
	/// <summary>
	/// Provides transaction management in independent context. (Always new transaction.)
	/// </summary>
	class IndependentStrategy : IManagerStrategy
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

		#endregion

		#region IManagerStrategy Members
		public void SetManager(ProcessManager manager)
		{
			this.manager = manager;
		}

		public void VoteForcedRollback()
		{
			this.session.VoteForcedRollback();
		}

		public void BeforeExecution()
		{
			// The session is normally null here because ExecutionEnded clears it. A leftover
			// session that has lost its connection is replaced through GetSession.
			bool createNewSession = session == null;
            if (createNewSession)
                session = DatabaseSessionFactory.GetNewSession();
            else
                if (session != null && !session.IsConnected)
                {
                    session = DatabaseSessionFactory.GetSession();
                }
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
			// A rollback vote cast during the flow, for example through
			// ProcessManager.CancelAllChanges, counts as an error just like an exception does.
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
				// This runs even if Commit or Rollback throws, so the next BeforeExecution starts
				// from a null session.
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
			// While a session is open, this reflects its current rollback vote. After
			// ExecutionEnded has cleared the session, it reports the outcome of the last flow.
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
