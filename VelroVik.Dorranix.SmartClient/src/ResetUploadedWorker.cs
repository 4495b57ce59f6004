/*
 * Runs a lazily created singleton timer that, once started, asks the server for a reset period for
 * every configured connection string.
 */
using System.Threading;
using VelroVik.Dorranix.SmartClient.Business;
namespace VelroVik.Dorranix.SmartClient
{
    public class ResetUploadedWorker
    {
        private static volatile ResetUploadedWorker instance = null;
        private static readonly object lockObj = new object();
        private ResetUploadedWorker() { Initialize(); }
        public static ResetUploadedWorker Instance
        {
            get
            {
                // The null test is repeated inside the lock so that two threads racing here still
                // build only one instance.
                if (instance == null)
                {
                    lock (lockObj)
                    {
                        if (instance == null)
                        {
                            instance = new ResetUploadedWorker();
                        }
                    }
                }
                return instance;
            }
        }
        private Timer expirationTimer;
        private const long milliseconds1sec = 1000;
        private static int milliseconds1min = 60000;

        internal void Initialize()
        {
            // Both Infinite values create the timer stopped, so nothing runs until StartTesting.
            expirationTimer = new Timer(ExpirationTimer_Elapsed, null, Timeout.Infinite, Timeout.Infinite);
        }

        private void ExpirationTimer_Elapsed(object state)
        {
            foreach (var item in ConfigurationBuilder.Instance.ConnectionsStrings)
            {
                new ResetClientByDateRange(item, 0).AskServerForResetPeriod();
            }
        }

        public void StartTesting()
        {
            var milliseconds = ConfigurationBuilder.Instance.ClientConfig.ResetTimeout * milliseconds1min;
            // A due time of 0 fires the first check at once, then every ResetTimeout minutes; with
            // ResetTimeout 5 the period is 5 × 60000 = 300000 ms. Calling this again restarts that
            // schedule.
            expirationTimer.Change(0, milliseconds);
        }
    }
}
