using System;
using VelroVik.Framework.NHibernate.Data;

namespace VelroVik.Framework.Business.Strategy
{
	/// <summary>
	/// Provides one transaction over several flows: the first flow begins it and
	/// ProcessManager.CommitLongRunningFlow ends it.
	/// </summary>
	class LongRunningStrategy : IManagerStrategy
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
		/// Was the last long-running flow rolled back?
		/// </summary>
		private bool lastFlowHadErrors = false;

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
			// The first flow opens the session and begins the transaction; the later flows run in it.
			if (session == null)
				session = DatabaseSessionFactory.GetNewSession();
			this.session.BeginTransaction();
		}

		public void AfterExecution()
		{
			if (!this.HasErrors)
				this.session.FlushChanges();
		}

		/// <summary>
		/// A flow that failed votes for the rollback of the whole long-running transaction.
		/// </summary>
		public void ExecutionEnded(bool hasErrors)
		{
			if (hasErrors)
				this.session.VoteForcedRollback();
		}

		public void FlushChanges()
		{
			this.session.FlushChanges();
		}

		public void EndLongRunningFlow()
		{
			// Any rollback vote of its flows rolls back; otherwise the transaction commits.
			this.lastFlowHadErrors = this.session.IsForcedRollback;
			try
			{
				if (this.lastFlowHadErrors)
					this.session.Rollback();
				else
					this.session.Commit();
			}
			finally
			{
				this.session.CloseSession();
				this.session = null;
			}
		}

		public DatabaseSession CurrentSession
		{
			get { return this.session; }
		}

		public bool HasErrors
		{
			get { return (this.session != null ? this.session.IsForcedRollback : this.lastFlowHadErrors); }
		}

		/// <summary>
		/// A long-running transaction that was not ended is rolled back.
		/// </summary>
		public void Dispose()
		{
			if (this.session != null)
			{
				this.session.Rollback();
				this.session.CloseSession();
				this.session.Dispose();
				this.session = null;
			}
		}
		#endregion
	}
}
