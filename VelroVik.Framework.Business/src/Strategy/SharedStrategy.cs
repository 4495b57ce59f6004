/*
 * Joins each flow to the context session from DatabaseSessionFactory.GetContextSession instead of
 * owning one. It never begins, commits, rolls back or closes a transaction itself. Failures are
 * only recorded as a rollback vote on that session.
 */
using System;
using VelroVik.Framework.NHibernate.Data;
using System.Runtime.Remoting.Messaging;
using VelroVik.Framework.Common;

namespace VelroVik.Framework.Business.Strategy
{
	/// <summary>
	/// Provides common private transaction. (Service needs to initialize transaction; eg. Service.Begin())
	/// </summary>
	class SharedStrategy : IManagerStrategy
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
			// This throws when the context holds no session.
			session = DatabaseSessionFactory.GetContextSession();
			if (session == null)
				throw new Exception("Context session error");
		}

		public void AfterExecution()
		{
			if (!this.HasErrors)
				this.session.FlushChanges();
		}

		public void ExecutionEnded(bool hasErrors)
		{
            // Only exceptions other than a cancel arrive here as hasErrors. A cancel has already
            // voted for rollback through VoteForcedRollback.
            if (hasErrors)
                session.VoteForcedRollback();
		}

		public void FlushChanges()
		{
			this.session.FlushChanges();
		}

		public void EndLongRunningFlow()
		{
            throw new Exception("Flow exception");
		}

		public DatabaseSession CurrentSession
		{
			get { return this.session; }
		}

		public bool HasErrors
		{
			get { return this.session.IsForcedRollback; }
		}

        /// <summary>
        /// There is nothing to release, since this strategy never opens or closes the session it
        /// holds.
        /// </summary>
        public void Dispose()
        {

        }
		#endregion
	}
}
