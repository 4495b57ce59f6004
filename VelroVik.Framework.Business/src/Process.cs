using System;
using VelroVik.Framework.Business.Command;
using VelroVik.Framework.Common;
using VelroVik.Framework.Common.Helpers;
using VelroVik.Framework.NHibernate.Data;
using System.Collections.Generic;
using NHibernate.Criterion;

namespace VelroVik.Framework.Business
{
	/// <summary>
	/// The root of buniness objects.
	/// </summary>
	public abstract class Process
	{
		#region Private members
		private ProcessManager manager;		//hold reference to Process manager. This manager is running process and staff around 
		#endregion

		#region Properties
		/// <summary>
		/// Reference to Process manager
		/// </summary>
		public ProcessManager Manager
		{
			// An explicitly set manager wins; otherwise the manager registered for the running
			// business flow is used, which is null outside a flow.
			get { return manager ?? ProcessManager.GetManagerOnExecutingThread(); }
			set { manager = value; }
		}

		protected DatabaseSession ManagerDatabaseSession
		{
			get { return Manager.DatabaseSession; }
		}
		#endregion

		#region Template methods
		protected delegate void DataAccessFrame(DatabaseSession session);

		/// <summary>
		/// Execute command in current process context.
		/// </summary>
		/// <param name="cmd">Command.</param>
		protected void ExecuteCommand(BaseCommand cmd)
		{
			// Commands run on the manager's current session, so they must be called while a flow
			// is executing.
			cmd.SetDatabaseSession(Manager.DatabaseSession);
			cmd.Execute();
		}

		/// <summary>
		/// The cast throws InvalidCastException if cmd is not of the requested command type.
		/// </summary>
		protected BASECOMMAND ExecuteCommand<BASECOMMAND>(BaseCommand cmd) where BASECOMMAND : BaseCommand
		{
			this.ExecuteCommand(cmd);
			return (BASECOMMAND)cmd;
		}

		/// <summary>
		/// Execute execute given delegate in current context
		/// </summary>
		/// <param name="frame">Delegate of type DataAccessFrame</param>
		/// <returns></returns>
		protected bool ExecuteDataAccessFrame(DataAccessFrame frame)
		{
			// Always returns true; exceptions thrown by the frame pass to the caller.
			frame(this.Manager.DatabaseSession);
			return true;
		}
		#endregion

		#region Public static interface
		/// <summary>
		/// Get object of givent type from persistent layer.
		/// </summary>
		/// <typeparam name="ENTITY">Type of object we want to get.</typeparam>
		/// <param name="id">Id of object we want to get.</param>
		/// <returns>Reference to object.</returns>
		public static ENTITY GetObjectById<ENTITY>(object id) where ENTITY : class
		{
			return GetObjectById<ENTITY>(id, false, new FetchedPath[0]);
		}

		/// <summary>
		/// Get object of givent type from persistent layer.
		/// </summary>
		/// <typeparam name="ENTITY">Type of object we want to get.</typeparam>
		/// <param name="id">Id of object we want to get.</param>
		/// <returns>Reference to object.</returns>
		public static ENTITY GetObjectById<ENTITY>(object id, bool isProxyAcceptable, params FetchedPath[] fetchedPaths) where ENTITY : class
		{
			// These static helpers use the manager registered for the executing flow, so they fail
			// outside ExecuteBusinessFlow.
			return new GetObjectCommand<ENTITY>(id, isProxyAcceptable).Fetch(fetchedPaths).Run(ProcessManager.CurrentExecutingManager.DatabaseSession).Result;
		}

		/// <summary>
		/// Get object of givent type from persistent layer.
		/// </summary>
		/// <typeparam name="ENTITY">Type of objects we want to get.</typeparam>
		/// <returns>List of reference to object.</returns>
		public static System.Collections.Generic.IList<ENTITY> GetObjectList<ENTITY>() where ENTITY : class
		{
			// A null sort property means no ordering is added.
			return GetObjectList<ENTITY>(null, true);
		}
		/// <summary>
		/// Get object of givent type from persistent layer.
		/// </summary>
		/// <typeparam name="ENTITY">Type of objects we want to get.</typeparam>
		/// <param name="sortProperty">Sort order property.</param>
		/// <returns>List of reference to object.</returns>
		public static System.Collections.Generic.IList<ENTITY> GetObjectList<ENTITY>(string sortProperty) where ENTITY : class
		{
			return GetObjectList<ENTITY>(sortProperty, true);
		}
		/// <summary>
		/// Get object of givent type from persistent layer.
		/// </summary>
		/// <typeparam name="ENTITY">Type of objects we want to get.</typeparam>
		/// <param name="sortProperty">Sort order property.</param>
		/// <param name="sortAscending">Is sorting order is ascending?</param>
		/// <returns>List of reference to object.</returns>
		public static System.Collections.Generic.IList<ENTITY> GetObjectList<ENTITY>(string sortProperty, bool sortAscending) where ENTITY : class
		{
			return new GetObjectListCommand<ENTITY>(sortProperty, sortAscending).Run(ProcessManager.CurrentExecutingManager.DatabaseSession).Result;
		}

		/// <summary>
		/// Get object of givent type from persistent layer.
		/// </summary>
		/// <typeparam name="ENTITY">Type of objects we want to get.</typeparam>
		/// <param name="filters">List of filters.</param>
		/// <param name="sortProperty">Sort order property.</param>
		/// <returns>List of reference to object.</returns>
		/// <remarks>if there is no filters or sort properties (any arguments in fact), you should better use Process.GetObjectList</remarks>
		public static System.Collections.Generic.IList<ENTITY> GetObjectList<ENTITY>(List<ICriterion> filters, string sortProperty) where ENTITY : class
		{
			// Null filters throw ArgumentNullException from the command constructor.
			return new GetObjectListCommand<ENTITY>(filters, sortProperty, true).Run(ProcessManager.CurrentExecutingManager.DatabaseSession).Result;
		}

		/// <summary>
		/// Get object of givent type from persistent layer.
		/// </summary>
		/// <typeparam name="ENTITY">Type of objects we want to get.</typeparam>
		/// <param name="aliases">List of alliases</param>
		/// <param name="filters">List of filters.</param>
		/// <param name="sortProperty">Sort order property.</param>
		/// <returns>List of reference to object.</returns>
		/// <remarks>if there is no filters or sort properties (any arguments in fact), you should better use Process.GetObjectList</remarks>
		public static System.Collections.Generic.IList<ENTITY> GetObjectList<ENTITY>(Dictionary<string, string> aliases, List<ICriterion> filters, string sortProperty) where ENTITY : class
		{
			// Aliases and filters must both be non-null, and sorting is always ascending.
			return new GetObjectListCommand<ENTITY>(aliases, filters, sortProperty, true).Run(ProcessManager.CurrentExecutingManager.DatabaseSession).Result;
		}

		/// <summary>
		/// Get object of givent type from persistent layer.
		/// </summary>
		/// <typeparam name="ENTITY">Type of objects we want to get.</typeparam>
		/// <param name="filters">List of filters.</param>
		/// <param name="sortProperty">Sort order property.</param>
		/// <param name="sortAscending">Is sorting order is ascending?</param>
		/// <returns>List of reference to object.</returns>
		/// <remarks>if there is no filters or sort properties (any arguments in fact), you should better use Process.GetObjectList</remarks>
		public static System.Collections.Generic.IList<ENTITY> GetObjectList<ENTITY>(List<ICriterion> filters, string sortProperty, bool sortAscending) where ENTITY : class
		{
			return new GetObjectListCommand<ENTITY>(filters, sortProperty, sortAscending).Run(ProcessManager.CurrentExecutingManager.DatabaseSession).Result;
		}
		#endregion
	}
}
