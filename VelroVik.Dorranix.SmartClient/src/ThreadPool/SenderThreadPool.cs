/*
 * Drives the client's periodic work on one SmartThreadPool. One loop hands idle senders from three
 * WorkerSenderFactory queues (configuration, insert, status) to the pool, and another flushes
 * ExceptionLogger. Pool limits, batch size and both intervals come from ConfigurationBuilder at
 * construction, which also starts three background helpers. Start begins the work. Stop and
 * SilentStop clear the static isRunning flag, which every instance shares, and both loops leave at
 * their next check.
 */
namespace VelroVik.Dorranix.SmartClient.ThreadPool
{
    using VelroVik.Framework.SmartThreadPool;
    using VelroVik.Dorranix.SmartClient.Workers;
    using System.Threading;

    public class SenderThreadPool
    {
        /// <summary>
        /// The thread pool service
        /// </summary>
        SmartThreadPool enqueuePoll;
        /// <summary>
        /// Flag that states if service is running
        /// </summary>
        private static volatile bool isRunning = false;

        /// <summary>
        /// Number of senders taken from each queue per cycle
        /// </summary>
        private int BatchSize = 10;

        /// <summary>
        /// Sleep time between execution
        /// </summary>
        private int Timeout = 10;

        /// <summary>
        /// Seconds between ExceptionLogger flushes; the value is multiplied by milliseconds1second
        /// before sleeping.
        /// </summary>
        private int errorLoggerTimeout;

        protected static readonly int milliseconds1second;

        static SenderThreadPool()
        { 
            milliseconds1second = 1000;
        }

        
        public SenderThreadPool()
        {
            InitThreadPool();
        }

        /// <summary>
        /// Initializes thread pool with <see cref="ConfigurationBuilder.Instance.ProcessingInfo.ProcessingPool"/> parameters.
        /// </summary>
        private void InitThreadPool()
        {
            STPStartInfo stpsi = new STPStartInfo();
            stpsi.PerformanceCounterInstanceName = "Send shipments packages";
            // The two loops queued in Start each hold a worker thread while the flag stays set, so
            // sender work items only get the remaining MaxWorkerThreads.
            stpsi.MaxWorkerThreads = ConfigurationBuilder.Instance.ProcessingInfo.ProcessingPool.MaxThreads;
            stpsi.MinWorkerThreads = ConfigurationBuilder.Instance.ProcessingInfo.ProcessingPool.MinThreads;
            stpsi.IdleTimeout = ConfigurationBuilder.Instance.ProcessingInfo.ProcessingPool.WorkPause;

            stpsi.PerformanceCounterInstanceName = "SmartClient Sender";
            stpsi.ThreadPriority = ThreadPriority.Normal;
            enqueuePoll = new SmartThreadPool(stpsi);

            // These overwrite the field defaults of 10. BatchSize caps how many senders are taken
            // from each queue per cycle, and Timeout is in seconds.
            BatchSize = ConfigurationBuilder.Instance.ClientConfig.NumberOfSimultanClients;
            Timeout = ConfigurationBuilder.Instance.ClientConfig.SendingTimeout;
            this.errorLoggerTimeout = ConfigurationBuilder.Instance.ClientConfig.ErrorLoggerTimeout;
            ServerConnectionTester.Instance.StartTesting();
            ReuploadConfigSheduler.Instance.StartTesting();
            ResetUploadedWorker.Instance.StartTesting();
        }

        /// <summary>
        /// Process main thread worker.
        /// </summary>
        /// <param name="param">Not used</param>
        /// <returns>
        /// Not used.
        /// </returns>
        private object ProcessClients(object param)
        {
            while (isRunning)
            {
                // All three lists are taken at the start of the cycle, so the status senders are
                // chosen before the one-second pause below.
                var configSenderList = WorkerSenderFactory<ConfigSender>.Instance.DequeueSendersList(this.BatchSize);
                var insertSenderList = WorkerSenderFactory<InsertSender>.Instance.DequeueSendersList(this.BatchSize);
                var statusSenderList = WorkerSenderFactory<SatusUpdateSender>.Instance.DequeueSendersList(this.BatchSize);
                    foreach (BaseSender sender in configSenderList)
                       this.enqueuePoll.QueueWorkItem(new WorkItemCallback(sender.Process));//cleint configs upload
                    // Senders return to the factory queue as soon as they are queued, while they
                    // may still be running. DequeueSendersList skips any whose IsRunning is set,
                    // which keeps one sender from running twice at once.
                    WorkerSenderFactory<ConfigSender>.Instance.EnqueueSendersList(configSenderList);
                    foreach (var sender in insertSenderList)
                        this.enqueuePoll.QueueWorkItem(new WorkItemCallback(sender.Process));//upload shipment by client
                    WorkerSenderFactory<InsertSender>.Instance.EnqueueSendersList(insertSenderList);

                    System.Threading.Thread.Sleep(milliseconds1second);
                    foreach (var sender in statusSenderList)
                        this.enqueuePoll.QueueWorkItem(new WorkItemCallback(sender.Process));//download statuses
                    WorkerSenderFactory<SatusUpdateSender>.Instance.EnqueueSendersList(statusSenderList);
                // With Timeout 10, one cycle lasts roughly 11 seconds: the one-second gap plus ten
                // seconds of sleep.
                Thread.Sleep(this.Timeout * milliseconds1second);
            }
            return true;
        } 
          
        private object ProcessErrors(object param)
        {
            while (isRunning)
            {
                
                ExceptionLogger.Instance.Process();
                Thread.Sleep(this.errorLoggerTimeout * milliseconds1second);
            }
            return true;
        }


        /// <summary>
        /// Starts the service
        /// </summary>
        public void Start()
        {
            // The flag must be set before the loops are queued, or they would see it false and
            // return at once.
            isRunning = true;
            enqueuePoll.Start();
            enqueuePoll.QueueWorkItem(new WorkItemCallback(ProcessClients));
            enqueuePoll.QueueWorkItem(new WorkItemCallback(ProcessErrors));
            // The caller is held for one full Timeout interval before Start returns.
            System.Threading.Thread.Sleep(this.Timeout * milliseconds1second);
        }

        /// <summary>
        /// Stops the service
        /// </summary>
        public void Stop()
        {
            isRunning = false;
            // A loop notices the cleared flag only after its current sleep ends, so the two-second
            // wait can run out while both loops are still asleep.
            enqueuePoll.WaitForIdle(2 * milliseconds1second);//wait time
            enqueuePoll.Shutdown(true, milliseconds1second);//close all threads including one that still processing.
            
        }

        /// <summary>
        /// Stops the service and continueu working with already running tasks
        /// </summary>
        public void SilentStop()
        {
            isRunning = false;
            // Unlike Stop, this does not shut the pool down: running items carry on, and the loops
            // end after their current sleep.
            enqueuePoll.WaitForIdle(2 * milliseconds1second);
        }
    }
}
