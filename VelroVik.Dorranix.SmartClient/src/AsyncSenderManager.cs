/*
 * Holds the single process-wide sender pool and lets callers start and stop it. The static
 * constructor builds the instance the first time the type is used, so the shared configuration is
 * initialized before the pool is created.
 */
using VelroVik.Dorranix.SmartClient.ThreadPool;
using VelroVik.Framework.Compression;
using VelroVik.Dorranix.SmartClient.Business;
using ValnoNia.Domain;

namespace VelroVik.Dorranix.SmartClient
{
    public class AsyncSenderManager
    {
        private static readonly AsyncSenderManager instance;
        SenderThreadPool senderPool;

        static AsyncSenderManager()
        {
            instance = new AsyncSenderManager();
        }

        private AsyncSenderManager()
        {
            ConfigurationBuilder.Instance.Initialize();
            senderPool = new SenderThreadPool();
        }

        private void Initialize()
        {
            
        }

        public static AsyncSenderManager Instance
        {
            get { return instance; }
        }

        public void Start()
        {
            // Start and Stop only forward to the pool.
            senderPool.Start();
        }

        public void Stop()
        {
            senderPool.Stop();
        }
    }
}
