using System.Threading;

namespace VelroVik.Framework.SmartThreadPool
{
    /// <summary>
    /// Start parameters of a SmartThreadPool.
    /// </summary>
    public class STPStartInfo
    {
        public string PerformanceCounterInstanceName { get; set; }

        public int MaxWorkerThreads { get; set; }

        public int MinWorkerThreads { get; set; }

        /// <summary>
        /// Milliseconds an idle thread above the minimum waits for work before it ends.
        /// </summary>
        public int IdleTimeout { get; set; }

        public ThreadPriority ThreadPriority { get; set; }
    }
}
