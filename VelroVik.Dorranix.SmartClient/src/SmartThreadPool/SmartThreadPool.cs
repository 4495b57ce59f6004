/*
 * Runs queued callbacks on background threads of its own, all guarded by one lock and signalled
 * through Monitor on it. Once Start has run, QueueWorkItem adds an item and also a thread when
 * idle ones run short. Work is each thread's loop: it takes items, counts itself busy while
 * running one, and ends idle threads above the minimum. WaitForIdle waits for an empty queue with
 * no busy thread, and Shutdown clears the queue and waits for the threads to leave.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace VelroVik.Framework.SmartThreadPool
{
    /// <summary>
    /// Runs queued work items on between MinWorkerThreads and MaxWorkerThreads threads of its own.
    /// </summary>
    public class SmartThreadPool
    {
        private readonly STPStartInfo startInfo;
        private readonly Queue<WorkItemCallback> workItems = new Queue<WorkItemCallback>();
        private readonly List<Thread> workers = new List<Thread>();
        private readonly object sync = new object();
        /// <summary>
        /// Threads running an item right now; workers.Count minus this gives the idle count.
        /// </summary>
        private int busyWorkers;
        /// <summary>
        /// Until Start, queued items only wait and no thread is added.
        /// </summary>
        private bool started;
        private bool shuttingDown;

        public SmartThreadPool(STPStartInfo startInfo)
        {
            this.startInfo = startInfo;
        }

        /// <summary>
        /// Starts the minimum number of threads and begins running queued items.
        /// </summary>
        public void Start()
        {
            lock (sync)
            {
                started = true;
                while (workers.Count < startInfo.MinWorkerThreads)
                    StartWorker();
                AddWorkerIfNeeded();
            }
        }

        public void QueueWorkItem(WorkItemCallback callback)
        {
            lock (sync)
            {
                if (shuttingDown)
                    throw new InvalidOperationException("The thread pool has been shut down.");
                workItems.Enqueue(callback);
                if (started)
                    AddWorkerIfNeeded();
                Monitor.Pulse(sync);
            }
        }

        /// <summary>
        /// Waits until no item is queued or running; false when the time ran out first.
        /// </summary>
        public bool WaitForIdle(int millisecondsTimeout)
        {
            DateTime deadline = DateTime.UtcNow.AddMilliseconds(millisecondsTimeout);
            lock (sync)
            {
                while (workItems.Count > 0 || busyWorkers > 0)
                {
                    // Recomputed each round, because Wait also returns on every pulse before the
                    // deadline.
                    int remaining = (int)(deadline - DateTime.UtcNow).TotalMilliseconds;
                    if (remaining <= 0)
                        return false;
                    Monitor.Wait(sync, remaining);
                }
                return true;
            }
        }

        /// <summary>
        /// Drops the queued items and lets the threads end; those still busy after the wait are
        /// aborted when forceAbort is set.
        /// </summary>
        public void Shutdown(bool forceAbort, int millisecondsTimeout)
        {
            Thread[] threads;
            lock (sync)
            {
                shuttingDown = true;
                workItems.Clear();
                threads = workers.ToArray();
                // Wakes idle threads so they see shuttingDown and leave; busy ones leave after
                // their current item.
                Monitor.PulseAll(sync);
            }
            // The deadline is shared, so all joins together take at most the timeout. Max keeps
            // the wait from going negative, which Join refuses.
            DateTime deadline = DateTime.UtcNow.AddMilliseconds(millisecondsTimeout);
            foreach (Thread thread in threads)
            {
                int remaining = Math.Max(0, (int)(deadline - DateTime.UtcNow).TotalMilliseconds);
                if (!thread.Join(remaining) && forceAbort)
                    thread.Abort();
            }
        }

        private void AddWorkerIfNeeded()
        {
            // Starts at most one thread per call. For example, with 2 workers, 2 busy and 1
            // queued, idle is 0 < 1, so a third thread starts if the maximum allows.
            if (workers.Count - busyWorkers < workItems.Count && workers.Count < startInfo.MaxWorkerThreads)
                StartWorker();
        }

        private void StartWorker()
        {
            Thread thread = new Thread(Work);
            thread.IsBackground = true;
            thread.Priority = startInfo.ThreadPriority;
            thread.Name = startInfo.PerformanceCounterInstanceName;
            workers.Add(thread);
            thread.Start();
        }

        private void Work()
        {
            while (true)
            {
                WorkItemCallback callback;
                lock (sync)
                {
                    while (workItems.Count == 0 && !shuttingDown)
                    {
                        bool aboveMinimum = workers.Count > startInfo.MinWorkerThreads;
                        // Wait returns false on timeout. A thread above the minimum then removes
                        // itself and ends, while one at or below the minimum waits without limit.
                        if (!Monitor.Wait(sync, aboveMinimum ? startInfo.IdleTimeout : Timeout.Infinite) && aboveMinimum)
                        {
                            workers.Remove(Thread.CurrentThread);
                            return;
                        }
                    }
                    if (shuttingDown)
                    {
                        workers.Remove(Thread.CurrentThread);
                        return;
                    }
                    callback = workItems.Dequeue();
                    busyWorkers++;
                }
                try
                {
                    // The callback's return value is dropped. An aborted thread still leaves
                    // through finally, because the runtime raises ThreadAbortException again after
                    // the catch.
                    callback(null);
                }
                catch (ThreadAbortException)
                {
                }
                catch (Exception)
                {
                    // A failing item ends only itself; the thread takes the next one.
                }
                finally
                {
                    lock (sync)
                    {
                        busyWorkers--;
                        // PulseAll rather than Pulse, so WaitForIdle callers wake along with idle
                        // threads.
                        Monitor.PulseAll(sync);
                    }
                }
            }
        }
    }
}
