/*
 * Checks that the thread pool runs no more work items at once than its maximum of two workers and
 * keeps the third queued until the gate opens. It also checks that a shutdown with a 200 ms wait
 * aborts an item still sleeping.
 */
using System.Threading;
using VelroVik.Framework.SmartThreadPool;
using Xunit;

namespace SmartClient.Tests
{
    public class SmartThreadPoolTests
    {
        [Fact]
        public void ItemsBeyondTheMaximumWaitAndShutdownStopsAnItemStillBusy()
        {
            SmartThreadPool pool = new SmartThreadPool(new STPStartInfo { MinWorkerThreads = 1, MaxWorkerThreads = 2, IdleTimeout = 100, ThreadPriority = ThreadPriority.Normal });
            ManualResetEvent gate = new ManualResetEvent(false);
            int running = 0, finished = 0;
            bool aborted = false;
            WorkItemCallback blocked = state => { Interlocked.Increment(ref running); gate.WaitOne(); Interlocked.Increment(ref finished); return null; };
            pool.Start();
            for (int i = 0; i < 3; i++)
                pool.QueueWorkItem(blocked);

            // While the gate is closed, none of the three items can finish, so the pool cannot
            // turn idle within 300 ms, and only two have started.
            Assert.False(pool.WaitForIdle(300));
            Assert.Equal(2, running);
            gate.Set();
            Assert.True(pool.WaitForIdle(2000));
            Assert.Equal(3, finished);

            pool.QueueWorkItem(state => { try { Thread.Sleep(Timeout.Infinite); } catch (ThreadAbortException) { aborted = true; } return null; });
            Thread.Sleep(200);
            pool.Shutdown(true, 200);
            Thread.Sleep(200);
            Assert.True(aborted);
        }
    }
}
