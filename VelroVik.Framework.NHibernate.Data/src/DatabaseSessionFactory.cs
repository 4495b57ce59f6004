using System.Web;
using VelroVik.Framework.Data;

namespace VelroVik.Framework.NHibernate.Data
{
    /// <summary>
    /// This class prvides the help to create new database sessions
    /// this session is the main component to access a transactional database
    /// in order to execute CRUD operations
    /// </summary>
    public sealed class DatabaseSessionFactory
    {
        /// <summary>
        /// Sealed constructor, only static methods in this class
        /// This class dosent require a public instance
        /// </summary>
        private DatabaseSessionFactory()
        {
        }

        /// <summary>
        /// private context session propeety in the http context
        /// </summary>
        private static DatabaseSession ContextSession
        {
            // Returns null outside a web request, so callers fall back to a new session.
            get
            {
                // Retrive database session from http context (web application)
                if (HttpContext.Current == null)
                    return null;

                // The session lives only for the current request, because HttpContext.Items is
                // discarded when the request ends.
                return HttpContext.Current.Items[keySession] as DatabaseSession;
            }

            set
            {
                // Throws NullReferenceException when there is no HttpContext, so
                // BeginContextSession must be called inside a request.
                HttpContext.Current.Items[keySession] = value;
            }
        }

        /// <summary>
        /// http session name
        /// </summary>
        private static string keySession = "app:ContextDatabaseSession";

        /// <summary>
        /// This method stores the session in the current http context
        /// a "http context session" must to be finalized
        /// by calling the method DatafaseSessionFactory.CloseContextSession()
        /// The aopplication layer must call method CloseContextSession() to close the sesion
        /// </summary>
        public static void BeginContextSession()
        {
            // true marks the session as context owned; it is ended by CloseContextSession.
            DatabaseSession session = new DatabaseSession(true);
            ContextSession = session;
        }

        /// <summary>
        /// In this method the caller will call method to terminate
        /// the database session, then clean up the http context session
        /// </summary>
        public static void CloseContextSession()
        {
            if (HttpContext.Current == null)
                return;

            // Throws if no context session was begun in this request.
            ContextSession.CloseSession();
            // Clears the slot so that GetSession creates new sessions afterwards and does not hand
            // back the closed one.
            ContextSession = null; // Dereference ...
        }

        /// <summary>
        /// This method returns the current http context database session
        /// </summary>
        /// <returns></returns>
        public static DatabaseSession GetContextSession()
        {
            return ContextSession;
        }


        /// <summary>
        /// This method creates a new database session
        /// the way this method can be called:
        /// 
        /// using ()
        /// {
        ///      // your code here
        /// }
        /// 
        /// or
        /// 
        /// ds = DatabaseSessionFacotory.GetNewSession();
        /// tx = ds.BeginTransaction();
        /// // blah blah
        /// tx.Commit();
        /// 
        /// or
        /// ds = DatabaseSessionFacotory.GetNewSession();
        /// ds.BeginTransaction();
        /// blah blah
        /// tx.Commit();
        /// ds.CloseSession();
        /// 
        /// 
        /// </summary>
        /// <returns>A new database session</returns>
        public static DatabaseSession GetNewSession()
        {
            return new DatabaseSession(false); // false mean how to close the session manually
        }

        // Lock here to prvent overwrite the connection string
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static DatabaseSession GetNewSession(string connectionString)
        {
            // Synchronized locks on the type, so concurrent calls with different connection
            // strings run one after another.
            return new DatabaseSession(false, connectionString); 
        }

        /// <summary>
        /// This method will get the current http context session
        /// in case of invalid context session (set to null) returns
        /// a new session. By the way, at end the session must to be 
        /// finalized by caller by calling DatabaseSession.CloseSession()
        /// In order to prevent lost the control over the session caller code
        /// in this case the ses code will look like:
        /// 
        /// DatabaseSession ds =  DatabaseSessionactory.GetSession();
        /// try
        /// {
        ///     // db code here
        /// }
        /// finally
        /// {
        ///     ds.CloseSession();
        /// }
        /// </summary>
        /// <returns></returns>
        public static DatabaseSession GetSession()
        {
            // A context session is marked to skip its next Dispose, so a using block in the caller
            // does not close the session shared by the whole request; without a context, the
            // caller owns the new session.
            return ContextSession != null ? ContextSession.IgnoreNextDisposeCall() : GetNewSession();
        }

    }
}
