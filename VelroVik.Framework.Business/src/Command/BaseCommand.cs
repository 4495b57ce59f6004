using System;
using VelroVik.Framework.NHibernate.Data;
using NHibernate;
using NHibernate.Criterion;

namespace VelroVik.Framework.Business.Command
{
    /// <summary>
    /// Provides minimal commond for commands.
    /// Command is the context independant part of business logic and can use DatabaseSession.
    /// </summary>
    public abstract class BaseCommand
    {
        private DatabaseSession dbSession = null;
        private bool wasExecuted = false;

        #region Template methods
        protected abstract void OnRun();
        #endregion

        #region Public interface
        /// <summary>
        /// Attaches database session to process.
        /// Database session is neccessary for command execution.
        /// </summary>
        /// <param name="session">Database session.</param>
        /// <returns>Command chaining.</returns>
        public BaseCommand SetDatabaseSession(DatabaseSession session)
        {
            dbSession = session;

            return this;
        }

        /// <summary>
        /// Executes command.
        /// </summary>
        /// <returns>Command chaining.</returns>
        public BaseCommand Execute()
        {
            // A session must be attached before Execute, either through SetDatabaseSession or a
            // Run method; otherwise this throws.
            if (dbSession == null)
                throw new Exception("No database session atached");

            OnRun();
            // The flag is set only after OnRun returns, so a command whose OnRun throws stays
            // marked as not executed.
            wasExecuted = true;

            return this;
        }

        /// <summary>
        /// Get connected database session.
        /// </summary>
        public DatabaseSession DatabaseSession
        {
            get { return dbSession; }
        }

        /// <summary>
        /// Shortcut for DatabaseSession.Session
        /// </summary>
        protected ISession Session
        {
            get { return this.DatabaseSession.Session; }
        }
        #endregion

        /// <summary>
        /// Call from result getters so that a result read before a successful Execute throws
        /// instead of returning a default value.
        /// </summary>
        protected void CheckExecutionOutcome()
        {
            if (!wasExecuted)
                throw new Exception("Command don't execute");
        }
    }
}
