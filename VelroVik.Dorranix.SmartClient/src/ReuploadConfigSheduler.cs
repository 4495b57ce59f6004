/*
 * Runs the configuration re-upload on a repeating timer. The singleton is created lazily under a
 * lock, and its constructor builds the uploader and a timer that does not fire yet. StartTesting
 * must then be called to set the schedule. After that, every tick hands control to the uploader's
 * Process method. If one upload takes longer than the period, the timer can start the next run
 * before the first one ends.
 */
using System.Linq;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;
using VelroVik.Dorranix.MivenixProxyHelper;
using VelroVik.Dorranix.Ca.TransactionData;

namespace VelroVik.Dorranix.SmartClient
{
    public class ReuploadConfigSheduler
    {
        #region Singleton block

        private static volatile ReuploadConfigSheduler instance = null;
        private static readonly object lockObj = new object();

        #endregion
        private ReuploadConfigSheduler()
        { Initialize(); }
        
        public static ReuploadConfigSheduler Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (lockObj)
                    {
                        if (instance == null)
                        {
                            // Initialize runs inside the lock, so the configuration is loaded and
                            // the uploader is built only once, even when several threads ask for
                            // Instance at the same time.
                            instance = new ReuploadConfigSheduler();
                        }
                    }
                }
                return instance;
            }
        }

        private Timer expirationTimer;
        private const long milliseconds1sec = 1000;

        private BaseSender uploader;

        /// <summary>
        /// ConfigurationBuilder must be initialised before Configure copies its settings into the
        /// uploader, and only the first connection string is used.
        /// </summary>
        internal void Initialize()
        {
            ConfigurationBuilder.Instance.Initialize();
             
            uploader = 
                new ReuploadConfigs();

            ConfigurationBuilder.Instance.Configure(uploader);

            uploader.ConnectionString = ConfigurationBuilder.Instance.ConnectionsStrings.FirstOrDefault();
            uploader.ProxySettings = ConfigurationBuilder.Instance.InstallationsProxySettings;

            // Disabled until StartTesting sets the schedule.
            expirationTimer = new Timer(ExpirationTimer_Elapsed, null, Timeout.Infinite, Timeout.Infinite);
        }
        
        private void ExpirationTimer_Elapsed(object state)
        {
            // The new object carries no data. ReuploadConfigs.Process only forwards its argument
            // to the base class.
            uploader.Process(new object());
        }
        

        public void StartTesting()
        {
            // ConnectionCheckingPeriod is in minutes, e.g. 10 gives 600000 ms; the first run
            // happens immediately.
            var milliseconds = ConfigurationBuilder.Instance.ConnectionCheckingPeriod * milliseconds1sec * 60;
            
            // The period is computed as a long because milliseconds1sec is a long, so this uses
            // Change(long, long). That avoids int overflow, but the call throws if the value is
            // above 4294967294 ms.
            expirationTimer.Change(0, milliseconds);
        }
    }
}
