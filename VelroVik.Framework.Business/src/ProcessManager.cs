using System;
using System.Runtime.Remoting.Messaging;
using VelroVik.Framework.Common;
using VelroVik.Framework.NHibernate.Data;
using VelroVik.Framework.Business.Strategy;

namespace VelroVik.Framework.Business
{
	#region Basic types
	#region Process Manager
    public delegate void BusinessFlowDelegate();
    #endregion

    #region Broadcasted nodifications
    /// <summary>
    /// Arguments of broadcasting a nodification messages.
    /// </summary>
    public class MessageEventArgs : EventArgs
    {
        private ProcessManager manager;
        private Process process;
        private MessageType messageType;
        private string message;
        private object additionalInfo;

		/// <summary>
		/// Reference to manager which initialize the change
		/// </summary>
        public ProcessManager Manager
        {
            get { return manager; }
        }
		/// <summary>
		/// Reference to process which initialize the change
		/// </summary>
		public Process Process
        {
            get { return process; }
        }
		/// <summary>
		/// Messaste type: Error, Warning, ...
		/// </summary>
		public MessageType MessageType
        {
            get { return messageType; }
        }
		/// <summary>
		/// Additional message
		/// </summary>
        public string Message
        {
            get { return message; }
        }
		/// <summary>
		/// Additional info.
		/// </summary>
        public object AdditionalInfo
        {
            get { return additionalInfo; }
        }

		/// <summary>
		/// Class constructor
		/// </summary>
		/// <param name="manager">Reference to manager</param>
		/// <param name="process">Reference to process</param>
		/// <param name="type">Type of the message</param>
		/// <param name="message">Message</param>
        public MessageEventArgs(ProcessManager manager, Process process, MessageType type, string message)
            : this(manager, process, type, message, null)
        {}

		/// <summary>
		/// Class constructor
		/// </summary>
		/// <param name="manager">Reference to manager</param>
		/// <param name="process">Reference to process</param>
		/// <param name="type">Type of the message</param>
		/// <param name="message">Message</param>
		/// <param name="additionalInfo">Additional info object</param>
        public MessageEventArgs(ProcessManager manager, Process process, MessageType type, string message, object additionalInfo)
        {
            this.manager = manager;
            this.process = process;
            this.messageType = type;
            this.message = message;
            this.additionalInfo = additionalInfo;
        }

        public override string ToString()
        {
            // Example: "Error: Try to delete failed (message of the exception)"; empty parentheses
            // are printed when there is no additional info.
            return string.Format("{0}: {1} ({2})", this.messageType.ToString(), this.message, this.additionalInfo == null ? string.Empty : this.additionalInfo.ToString());
        }
    }
	#endregion

	#region Enums
    /// <summary>
    /// Business flow types.
    /// </summary>
    public enum BusinessFlowType
    {
        /// <summary>
        /// Flow allways have independent transaction. (Default)
        /// </summary>
        Independent,
        /// <summary>
        /// Flow have transaction (if exists) or independent transaction (if not).
        /// </summary>
        Shared,
        /// <summary>
        /// Flow constructed to have service layer with public Begin and Commit methods.
        /// </summary>
        LongRunning,
		/// <summary>
		/// Between databases and spaces between transaction managment.
		/// </summary>
		MultiDatabase
    }
    /// <summary>
    /// Types of the Nodification messages.
    /// </summary>
    public enum MessageType
    {
		/// <summary>
		/// Error message
		/// </summary>
        Error,
		/// <summary>
		/// Additional info message
		/// </summary>
        Information,
		/// <summary>
		/// Warning message
		/// </summary>
        Warning,
		/// <summary>
		/// Undefined message
		/// </summary>
        Unspecified
    }
	#endregion
    #endregion

    /// <summary>
    /// Excecuting current flow business processes and provides transaction services depending 
    /// on initial specification of the business flow. Also proccess manager keeps track all
    /// manupulations during transaction.
    /// </summary>
    public class ProcessManager : IDisposable
    {
        public delegate void NodificationMessageHandler(Process process, MessageEventArgs e);

		#region Privates
		/// <summary>
		/// Strategy for excecuting transaction management functions.
		/// </summary>
        private IManagerStrategy strategy;
		#endregion

        /// <summary>
        /// Create manager for one of the single database modes.<br/>
        /// (For multi database management use other constructor, which take connection information .configFilePath and .connectionKey as arguments)
        /// </summary>
        /// <param name="flowType">Type of the buiseness flow.</param>
        public ProcessManager(BusinessFlowType flowType)
        {
            // MultiDatabase is not handled here: it takes the other constructor, and this one leaves
            // the strategy null, so the next line throws NullReferenceException.
            switch (flowType)
            {
                case BusinessFlowType.Independent:
                    strategy = new IndependentStrategy();
                    break;
                case BusinessFlowType.Shared:
                    strategy = new SharedStrategy();
                    break;
                case BusinessFlowType.LongRunning:
                    strategy = new LongRunningStrategy();
                    break;
            }

            strategy.SetManager(this);
        }
        /// <summary>
        /// Create manager for multidatabase management as an example of working with transactions in a distributed environments.
        /// </summary>
        /// <param name="connectionString">Database connection settings.</param>
        public ProcessManager( string connectionString )
		{
            // Every flow of this manager opens a new session on this connection string.
            this.strategy = new MultiDatabaseStrategy(connectionString);
			this.strategy.SetManager(this);
		}

        #region Public interface for Process
        /// <summary>
        /// Access current databas session.
        /// </summary>
        internal DatabaseSession DatabaseSession
        {
            get { return this.strategy.CurrentSession; }
        }

        /// <summary>
        /// Determines whether some processes trough this manage have errors.
        /// </summary>
        public bool HasErrors
        {
            get
            {
                return this.strategy.HasErrors;
            }
        }
        /// <summary>
        /// Forces the flush changes executed trough mamager to database.
        /// </summary>
        public void FlushChangesToDatabase()
        {
            this.strategy.FlushChanges();
        }
        /// <summary>
        /// Forces the flow to end, and all the changes trough flow to fail.
        /// </summary>
        /// <param name="endFlowProcessing">Whether the flow processing is ended by an exception.</param>
        public void CancelAllChanges(bool endFlowProcessing)
        {
            // The rollback vote is applied when the flow ends; throwing the cancel exception stops
            // the flow without passing the exception out of ExecuteBusinessFlow.
            this.strategy.VoteForcedRollback();
            if (endFlowProcessing)
                throw new CancelBusinessFlowException();
        }
        public void CancelAllChanges()
        {
            this.CancelAllChanges(false);
        }

        #endregion

		#region Public interface for BusinessFlow
		#region Exceptions
		protected class CancelBusinessFlowException : Exception
		{
			public CancelBusinessFlowException() : base() { }
		}
		#endregion

		#region Attaching to execution thread: 
		public void ExecuteBusinessFlow(BusinessFlowDelegate flow)
		{
			bool exceptionRaised = false;
			bool cancelException = false;
            bool dbConfigException = false;
			try
			{
                // Registration comes first so that processes can find this manager; a second
                // manager cannot be registered while one is active on the same scope.
                RegisterProcessManager(this);
				//executes flow with strategy replacing as template method
				this.strategy.BeforeExecution();
				flow();
				this.strategy.AfterExecution();
			}
			catch (Exception exc)
			{
                // A cancel exception is swallowed and the flow ends normally, but the earlier
                // rollback vote still decides the outcome.
                cancelException = (exc is CancelBusinessFlowException);
                // On a configuration error ExecutionEnded is skipped because no usable session may
                // exist.
                dbConfigException = (exc is NHibernateConfigurationException);
                    
                if (!cancelException)
                {
                    exceptionRaised = true;
                    // exceptionRaised is set before rethrowing so that the finally block rolls
                    // back.
                    throw;
                }
			}
			finally
			{
				// Unregistering runs first, so the manager is removed even when ending the
				// transaction throws.
				UnregisterProcessManager(this);
                if (!dbConfigException)
                    this.strategy.ExecutionEnded(exceptionRaised);
			}
		}
		#endregion

        /// <summary>
        /// Commits Long running transaction.
        /// </summary>
        /// <exception cref="Exception">If the business flow strategy is not longrunning.</exception>
        public void CommitLongRunningFlow()
        {
            this.strategy.EndLongRunningFlow();
        }
		#endregion

		#region IDisposable Members
		/// <summary>
		/// Dispose all resources used by manager. (Doesn't doesn't commit anything)
		/// </summary>
		public void Dispose()
		{
			// Disposing without ending a flow never commits; the manager cannot be used afterwards
			// because the strategy is null.
			this.strategy.Dispose();
			this.strategy = null;
		}
		#endregion

        #region Attaching to the CallContext
        /// <summary>
        /// Key for the running manager in the platform's local scope, so only one manager per scope
        /// is active at a time.
        /// </summary>
        private static string storageKey = "PM#RegisteredManagers";

        /// <summary>
        /// Gets reference to current executing process manager.
        /// </summary>
        public static ProcessManager CurrentExecutingManager
        {
            get { return (ProcessManager)Platform.Current.LocalScope[storageKey]; }
        }

		/// <summary>
		/// Gets reference to current executing process manager.
		/// </summary>
        [Obsolete("User GetManagerOnLocalScope property instead of this method as this method is deprecated.")]
		public static ProcessManager GetManagerOnExecutingThread()
		{
			return CurrentExecutingManager;
		}

		private static void RegisterProcessManager(ProcessManager manager)
		{
			Platform.Current.LocalScope.SetNonNull(storageKey, manager, "nested manager");
		}
        private static void UnregisterProcessManager(ProcessManager manager)
		{
			// Resets the slot only for this manager, matching the registration above.
			Platform.Current.LocalScope.ResetToNull( storageKey, manager, "Unregister manager");
        }
        #endregion

		#region Nodification messages
		/// <summary>
		/// Notify observers.
		/// </summary>
		public event NodificationMessageHandler OnMessage;

		/// <summary>
		/// Notify error observers.
		/// </summary>
		public event NodificationMessageHandler OnError;

        public void NotifyError(Process process, string message)
        {
            this.NotifyMessage(process, MessageType.Error, message, null);
        }

        public void NotifyError(Process process, string message, object additionalInfo)
        {
            this.NotifyMessage(process, MessageType.Error, message, additionalInfo);
        }

        public void NotifyMessage(Process process, MessageType type, string message)
        {
            this.NotifyMessage(process, type, message, null);
        }

        public void NotifyMessage(Process process, MessageType type, string message, object additionalInfo)
        {
            MessageEventArgs args = new MessageEventArgs(this, process, type, message, additionalInfo);

            // Every message reaches OnMessage; errors are also sent to OnError, after OnMessage. A
            // handler exception stops the remaining ones.
            if (OnMessage != null)
                OnMessage(process, args);

            if (type == MessageType.Error && OnError != null)
                OnError(process, args);

        }
		#endregion
    }
}
