/*
 * Wraps one lazily created NHibernate session and at most one transaction, and offers CRUD,
 * locking, eviction and lazy-loading helpers on top of it. The session is built on first read of
 * Session, by ConfigurationEngine when no connection string was given or by
 * MultiDBConfigurationEngine otherwise. In single automated transaction mode a transaction starts
 * with the session, and the public Begin, Commit and Rollback calls throw. A failed flush or a
 * call to VoteForcedRollback sets a flag that turns the next commit into a rollback. CloseSession,
 * which Dispose runs unless IgnoreNextDisposeCall came just before, ends any running transaction
 * and then closes and drops the session.
 */
using System;
using System.Collections;
using System.Data;
using VelroVik.Framework.NHibernate.Data.Configuration;
using ISession=NHibernate.ISession;
using ITransaction=NHibernate.ITransaction;

namespace VelroVik.Framework.NHibernate.Data
{
	/// <summary>
	/// Chooses which session call MarkForSave makes: Save, Update or SaveOrUpdate.
	/// </summary>
	public enum PersistenceBehaviour { Save, Update, SaveOrUpdate };
	/// <summary>
	/// Each value maps to the NHibernate lock mode of the same name in LockObject.
	/// </summary>
	public enum LockBehaviour { Read, Upgrade, UpgradeNoWait };

	/// <summary>
	/// Encapsulates access to an ISession for persistence operations & CRUD.
	/// </summary>
	public sealed class DatabaseSession: ITransactionManager
	{
		private ISession nhibernateSession = null;
		private ITransaction nhibernateTransaction = null;
		/// <summary>
		/// Set by VoteForcedRollback or a failed flush, and cleared only when a new transaction
		/// begins.
		/// </summary>
		private bool isForcedRollback = false;
		/// <summary>
		/// When true, a transaction starts as soon as the session is created, and callers cannot
		/// begin, commit or roll back themselves.
		/// </summary>
		private bool singleAutomatedTransactionMode = false;
		string connectionString = string.Empty;
		/// <summary>
		/// When false, exactly one Dispose call is skipped, and that call sets the flag back to
		/// true.
		/// </summary>
		bool closeOnDispose = true;

		private bool isMultiConfig = false;

		private bool IsMultiConfig
		{
			get { return isMultiConfig; }
			set { isMultiConfig = value; }
		}
		#region Constructors (internal use)

		internal DatabaseSession(bool singleAutomatedTransactionMode)
		{
			this.singleAutomatedTransactionMode = singleAutomatedTransactionMode;
		}

		internal DatabaseSession(bool singleAutomatedTransactionMode, string connectionString)
		{
			this.singleAutomatedTransactionMode = singleAutomatedTransactionMode;
			this.connectionString = connectionString;
			// Session sets this again from the connection string when it actually creates the
			// session.
			this.IsMultiConfig = !string.IsNullOrEmpty(this.connectionString);
		}
		#endregion

		#region Basic CRUD & Configuration

		/// <summary>
		/// Retrieves the database session to issue database commands.
		/// </summary>
		/// <returns>Database session to issue commands.</returns>
		public ISession Session
		{
			get
			{
				// The session is created only once; every later read returns the same instance
				// until CloseSession sets the field back to null.
				if (nhibernateSession == null)
				{
					IsMultiConfig = false;
					if (string.IsNullOrEmpty(connectionString))
						nhibernateSession = ConfigurationEngine.Instance.CreateSession();
					else
					{
						nhibernateSession = MultiDBConfigurationEngine.Instance.CreateSession(connectionString);
						IsMultiConfig = true;
					}


					// The isolation level comes from the same engine that created the session.
					if (singleAutomatedTransactionMode)
						InternalBeginTransaction(IsMultiConfig ? MultiDBConfigurationEngine.Instance.IsolationLevel : ConfigurationEngine.Instance.IsolationLevel);
				}


				return nhibernateSession;
			}
		}

		public bool IsForcedRollback
		{
			get { return isForcedRollback; }
		}

		public bool WasTransactionStarted
		{
			get { return nhibernateTransaction != null; }
		}

		public bool WasTransactionRolledBack
		{
			get
			{
				if (nhibernateTransaction == null)
					throw new Exception(Resources.Exceptions.NoTransactionWasStarted);

				return nhibernateTransaction.WasRolledBack;
			}
		}

		public bool WasTransactionCommitted
		{
			get
			{
				if (nhibernateTransaction == null)
					throw new Exception(Resources.Exceptions.NoTransactionWasStarted);

				return nhibernateTransaction.WasCommitted;
			}
		}

		public bool IsTransactionRunning
		{
			// Commit and rollback set the transaction field to null, so in practice a transaction
			// is running whenever the field is set. The short-circuit keeps the throwing getters
			// from being read when it is null.
			get { return WasTransactionStarted && (!WasTransactionCommitted) && (!WasTransactionRolledBack); }
		}

		public bool IsConnected
		{
			get { return nhibernateSession.IsConnected && (nhibernateSession.Connection.State == ConnectionState.Open); }
		}

		public void VoteForcedRollback()
		{
			// Reading Session creates the session first, which in single automated mode also
			// starts the transaction, so the vote can succeed even before any other call.
			var session = Session;

			if (nhibernateTransaction == null)
				throw new Exception(Resources.Exceptions.VoteRollbackWithNoTransaction);

			isForcedRollback = true;
		}

		public void FlushChanges()
		{
			if (nhibernateSession == null)
				return;

			try
			{
				nhibernateSession.Flush();
			}
			catch
			{
				// The flag makes the next commit roll back instead of trying again.
				isForcedRollback = true;
				throw;
			}
		}

		#endregion

		#region Transaction management

		public void BeginTransaction()
		{
			var isolationLevel = IsMultiConfig ? MultiDBConfigurationEngine.Instance.IsolationLevel : ConfigurationEngine.Instance.IsolationLevel;
			BeginTransaction(isolationLevel);
		}

		public void BeginTransaction(IsolationLevel isolationLevel)
		{
			if (singleAutomatedTransactionMode)
				throw new Exception(Resources.Exceptions.SingleAutomatedTransactionMode);

			InternalBeginTransaction(isolationLevel);
		}

		public void Commit()
		{
			if (singleAutomatedTransactionMode)
				throw new Exception(Resources.Exceptions.SingleAutomatedTransactionMode);

			InternalCommit();
		}

		public void Rollback()
		{
			if (singleAutomatedTransactionMode)
				throw new Exception(Resources.Exceptions.SingleAutomatedTransactionMode);

			InternalRollback();
		}
		#endregion

		#region Transaction (private, safe)

		private void InternalBeginTransaction(IsolationLevel isolationLevel)
		{
			// Only one transaction exists at a time; a second begin is ignored rather than nested.
			if (nhibernateTransaction != null)
				return;

			isForcedRollback = false;
			nhibernateTransaction = Session.BeginTransaction(isolationLevel);
		}

		private void InternalCommit()
		{
			if (nhibernateTransaction == null)
				return;

			// A vote or an earlier failed flush turns the commit into a rollback, and the throw
			// tells the caller that nothing was committed.
			if (isForcedRollback)
			{
				InternalRollback();
				throw new Exception(Resources.Exceptions.CannotCommitIfPreviousFlushCrashed);
			}

			if (!nhibernateTransaction.WasCommitted && !nhibernateTransaction.WasRolledBack)
			{
				try
				{
					// Pending changes are flushed first so that they are written inside this
					// transaction.
					nhibernateSession.Flush();
					nhibernateTransaction.Commit();
					nhibernateTransaction.Dispose();
					nhibernateTransaction = null;
				}
				catch
				{
					// A failure in flush or commit rolls the transaction back and then rethrows
					// the original exception.
					InternalRollback();
					throw;
				}
			}
		}

		private void InternalRollback()
		{
			if (nhibernateTransaction == null)
				return;

			if ((!nhibernateTransaction.WasCommitted) && (!nhibernateTransaction.WasRolledBack))
			{
				try
				{
					nhibernateTransaction.Rollback();
				}
				catch
				{
					// If the rollback itself fails, the connection and session are closed and
					// disposed. The finally block drops the transaction in both cases.
					nhibernateSession.Connection.Close();
					nhibernateSession.Connection.Dispose();
					nhibernateSession.Dispose();
				}
				finally
				{
					nhibernateTransaction.Dispose();
					nhibernateTransaction = null;
				}
			}
		}
		#endregion

		#region Connection management

		public void Disconnect()
		{
			// Disconnecting is refused while a transaction object is held.
			if (nhibernateTransaction != null)
				throw new Exception(Resources.Exceptions.DisconnectWithTransactionNotAllowed);

			if (nhibernateSession == null)
				return;

			if (IsConnected)
				nhibernateSession.Disconnect();
		}

		public void Reconnect()
		{
			if (nhibernateSession == null)
				return;

			// After NHibernate reconnects, a closed connection is opened, and a broken one is
			// closed and then reopened. Exceptions from these attempts are swallowed, so
			// IsConnected shows whether it worked.
			if (!IsConnected)
			{
				nhibernateSession.Reconnect();

				if (nhibernateSession.Connection.State == ConnectionState.Closed)
				{
					try
					{
						nhibernateSession.Connection.Open();
					}
					catch (Exception)
					{
					}
				}

				if (nhibernateSession.Connection.State == ConnectionState.Broken)
				{
					try
					{
						nhibernateSession.Connection.Close();
						nhibernateSession.Connection.Open();
					}
					catch (Exception)
					{
					}
				}
			}
		}
		#endregion

		#region Session cleanup

		public void CloseSession()
		{
			if (nhibernateSession == null)
				return;

			try
			{
				// A running transaction is rolled back if the flag is set and committed otherwise.
				// The finally block closes the session even when the commit throws.
				if (IsTransactionRunning)
				{
					if (isForcedRollback)
						InternalRollback();
					else
						InternalCommit();
				}
			}
			finally
			{
				nhibernateSession.Close();
				nhibernateSession.Dispose();
				nhibernateSession = null;
			}
		}

		/// <summary>
		/// For example, after IgnoreNextDisposeCall the first Dispose only resets the flag, and the
		/// second one closes the session.
		/// </summary>
		public void Dispose()
		{
			if (closeOnDispose)
				CloseSession();
			else
				closeOnDispose = true;
		}
		#endregion

		#region CRUD actions

		public void MarkForSave(object entity)
		{
			Session.SaveOrUpdate(entity);
		}

		public void MarkForSave(object entity, PersistenceBehaviour behaviour)
		{
			switch (behaviour)
			{
				case PersistenceBehaviour.Save:
					Session.Save(entity);
					break;

				case PersistenceBehaviour.Update:
					Session.Update(entity);
					break;

				case PersistenceBehaviour.SaveOrUpdate:
					Session.SaveOrUpdate(entity);
					break;
			}
		}

		public void MarkForDelete(object entity)
		{
			Session.Delete(entity);
		}

		/// <summary>
		/// Load may return an uninitialised proxy for the id; the delete is written to the database
		/// at flush or commit.
		/// </summary>
		public void MarkForDelete(Type entityType, object id)

		{
			var obj = Session.Load(entityType, id);
			Session.Delete(obj);
		}
		#endregion

		#region Session optimization methods

		public void RefreshObject(object entity)
		{
			Session.Refresh(entity);
		}

		public void LockObject(object entity, LockBehaviour lockMode)
		{
			switch (lockMode)
			{
				case LockBehaviour.Read:
					Session.Lock(entity, global::NHibernate.LockMode.Read);
					break;

				case LockBehaviour.Upgrade:
					Session.Lock(entity, global::NHibernate.LockMode.Upgrade);
					break;

				case LockBehaviour.UpgradeNoWait:
					Session.Lock(entity, global::NHibernate.LockMode.UpgradeNoWait);
					break;
			}
		}

		public object GetObjectIdentifier(object persistentObject)
		{
			return Session.GetIdentifier(persistentObject);
		}

		/// <summary>
		/// Reattaches a detached entity to this session without asking for a database lock.
		/// </summary>
		public void AttachToSession(object entity)
		{
			Session.Lock(entity, global::NHibernate.LockMode.None);
		}

		public void EvictObject(object entity)
		{
			Session.Evict(entity);
		}

		/// <summary>
		/// Evicts each element in turn; a null collection is ignored.
		/// </summary>
		public void EvictCollection(ICollection collection)
		{
			if (collection == null)
				return;

			var collectionEnumerator = collection.GetEnumerator();

			while (collectionEnumerator.MoveNext())
			{
				EvictObject(collectionEnumerator.Current);
			}
		}

		public void EvictAll()
		{
			Session.Clear();
		}
		#endregion

		#region Lazy loading

		public bool IsObjectInitialized(object proxyOrObject)
		{
			return global::NHibernate.NHibernateUtil.IsInitialized(proxyOrObject);
		}

		public void ForceObjectInitialization(object proxyOrObject)
		{
			global::NHibernate.NHibernateUtil.Initialize(proxyOrObject);
		}
		#endregion

		/// <summary>
		/// Returns this instance so the call can be chained, for example in a using statement whose
		/// Dispose should leave the session open.
		/// </summary>
		public DatabaseSession IgnoreNextDisposeCall()
		{
			closeOnDispose = false;
			return this;
		}

		#region ITransactionManager Members

		public void EnlistDbCommand(IDbCommand cmd)
		{
			// The command is cast to DbCommand and enlisted in the current transaction.
			nhibernateTransaction.Enlist((System.Data.Common.DbCommand)cmd);
		}

		#endregion
	}
}
