/*
 * Keeps one copy of this console process running, starts a SmartClientWorker and stops it once an
 * existing named mutex is acquired. Main first counts processes with its own name and kills the
 * other copies. It then registers a handler for unhandled exceptions, applies optional
 * command-line settings to the shared ConfigurationBuilder, starts the worker and waits on the
 * mutex. Failures go to the "General" exception policy.
 */
using System;
using System.Threading;
using System.Diagnostics;
using VelroVik.Dorranix.SmartClient;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;


namespace VelroVik.Dorranix.SmartClientConsole
{
    class Program
    {

        /// <summary>
        /// Set only by ProcessLookup, and only to true; it stays false when other copies share this
        /// process name.
        /// </summary>
        static bool firstInstance;

        static void ProcessLookup()
        {
            var currentProcess = Process.GetCurrentProcess();
            // The count includes this process, so two running copies give 2 and leave
            // firstInstance false.
            int count = Process.GetProcessesByName(currentProcess.ProcessName).Length;

            if (count == 1) //1 означает что он текущий
            {
                firstInstance = true;
            }

            
        }
        static void KillOthers()
        {
            var currentProcess = Process.GetCurrentProcess();

            var processes = Process.GetProcessesByName(currentProcess.ProcessName);
            foreach (var process in processes)
            {
                if (process.Id != currentProcess.Id)
                {
                    // A copy that cannot be killed is reported, and the others are still killed.
                    try
                    {
                        process.Kill();
                    }
                    catch (Exception ex)
                    {
                        ExceptionPolicy.HandleException(ex, "General");
                    }
                }
            }

        }

        public static void SingleInstance()
        {
            ProcessLookup();
        }

        static void Main(string[] args)
        {
            // Failures while finding or killing copies are swallowed, so startup continues.
            try
            {
                SingleInstance();

                if (!firstInstance) //Kill all
                {
                    KillOthers();
                }
                    
            }
            catch
            {
            }

            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledExceptionHandler);

            SmartClientWorker worker = null;
            try
            {
                // With arguments, the first sets the connection string path and the second the
                // active clients; an exception from here is handled below, and the worker is then
                // never started.
                if (args.Length != 0)
                {
                    ConfigurationBuilder.Instance.ConnectionStringPath = args[0];
                    ConfigurationBuilder.Instance.ActiveClients = args[1];
                }
                else
                {
                    ConfigurationBuilder sd = ConfigurationBuilder.Instance;
                }

                worker = new SmartClientWorker();
                worker.Start(new string[0]);
            }
            catch (Exception ex)
            {
                ExceptionPolicy.HandleException(ex, "General");
                return;
            }

            // wait for something to change mutex
            try
            {
                Mutex mutex = Mutex.OpenExisting("{DE92AD68-77C2-443b-BCE7-CF1DE51E94CF}");
                // Blocks until the mutex is acquired, then releases it at once so this process
                // does not keep holding it.
                mutex.WaitOne();
                mutex.ReleaseMutex();
            }
            catch (Exception ex)
            {
                ExceptionPolicy.HandleException(ex, "General");
                return;
            }
            finally
            {
                // Runs after the wait and also after a failure to open the mutex, so a started
                // worker is stopped on both paths.
                if (worker != null)
                {
                    worker.Stop();
                }
            }
        }

        static void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs args)
        {
            ExceptionPolicy.HandleException(args.ExceptionObject as Exception, "General");
            // A logger with no URL takes the server address from the client configuration before
            // the error is added and processed.
            if (ExceptionLogger.Instance.Url == string.Empty)
            {
                ExceptionLogger.Instance.Url = ConfigurationBuilder.Instance.ClientConfig.UrlServerData;
            }
            ExceptionLogger.Instance.AddError(args.ExceptionObject as Exception, string.Empty);
            ExceptionLogger.Instance.Process();

        }
    }
}
