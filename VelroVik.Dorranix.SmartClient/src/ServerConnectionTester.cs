/*
 * Checks the server connection on a repeating timer. The singleton is created lazily under a lock,
 * and its constructor only creates a timer that does not fire yet. StartTesting sets the
 * configured period, with the first check at once. Every tick then calls ConfigurationBuilder's
 * TestServerConnection.
 */
using System.ServiceProcess;
using System.Threading;
using VelroVik.Dorranix.MivenixProxyHelper;
using VelroVik.Dorranix.Ca.TransactionData;

namespace VelroVik.Dorranix.SmartClient
{
    public class ServerConnectionTester
    {
        #region Singleton block

        private static volatile ServerConnectionTester instance = null;
        private static readonly object lockObj = new object();

        #endregion
        private ServerConnectionTester()
        { Initialize(); }
        
        public static ServerConnectionTester Instance
        {
            get
            {
                // The first null check skips the lock once the instance exists. The second check
                // stops two threads that were both waiting for the lock from each creating an
                // instance.
                if (instance == null)
                {
                    lock (lockObj)
                    {
                        if (instance == null)
                        {
                            instance = new ServerConnectionTester();
                        }
                    }
                }
                return instance;
            }
        }

        private Timer expirationTimer;
        private const long milliseconds1sec = 1000;

        internal void Initialize()
        {
            expirationTimer = new Timer(ExpirationTimer_Elapsed, null, Timeout.Infinite, Timeout.Infinite);
        }
        
        /// <summary>
        /// Runs on a thread-pool thread each period; the runs do not wait for one another.
        /// </summary>
        private void ExpirationTimer_Elapsed(object state)
        {
           ConfigurationBuilder.Instance.TestServerConnection();
        }
        

        public void StartTesting()
        {
            // ConnectionCheckingPeriod is in minutes, converted to milliseconds, e.g. 2 gives
            // 120000.
            var milliseconds = ConfigurationBuilder.Instance.ConnectionCheckingPeriod * milliseconds1sec * 60;
            
            // A due time of 0 runs the first check at once. Because the period is a long, a very
            // large setting makes Change throw rather than wrap around.
            expirationTimer.Change(0, milliseconds);
        }
    }
}
