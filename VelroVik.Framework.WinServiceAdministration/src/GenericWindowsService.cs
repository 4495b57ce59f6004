/*
 * Hosts a pluggable worker as a Windows service. A single, lazily created instance takes its name
 * and can-flags from configuration, and each control event from the service manager is passed to
 * the IWorkerProcess held in WorkerClassInstance. The worker must be assigned before the service
 * runs, because every handler calls it. Pause, continue, power and shutdown events reach the
 * worker only while the matching flag is set; otherwise the ServiceBase default handles them.
 */
using System;
using System.ServiceProcess;
using System.Timers;
using VelroVik.Framework.WinServiceAdministration.Configuration;

namespace VelroVik.Framework.WinServiceAdministration
{   
    public class GenericWindowsService : ServiceBase
    {
        #region Fields (3)

        /// <summary>
        /// The field is volatile and works with the lock below, so double-checked creation
        /// publishes a fully built instance to other threads.
        /// </summary>
        private static volatile GenericWindowsService instance = null;
        private static readonly object lockObj = new object();
        private IWorkerProcess instanceWP;

        #endregion Fields

        #region Constructors (1)

        private GenericWindowsService()
        {
            try
            {
                // Reading the configuration runs WindowsServiceConfiguration's static constructor.
                // Registry, folder or section failures therefore surface here and are wrapped once
                // more.
                InitializeService();
            }
            catch (Exception exc)
            {
                throw new Exception("WindowsService: Win Service ~ctor error", exc);
            }
        }

        #endregion Constructors

        #region Properties (4)

        public static GenericWindowsService Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (lockObj)
                    {
                        if (instance == null)
                        {
                            instance = new GenericWindowsService();
                        }
                    }
                }
                return instance;
            }
        }

        private WinServiceInfo WindowsServiceConfig
        {
            get { return WindowsServiceConfiguration.WindowsServiceManagement; }
        }

        public IWorkerProcess WorkerClassInstance
        {
            get { return instanceWP; }
            set { instanceWP = value; }
        }

        #endregion Properties

        #region Methods (9)

        // Private Methods (1) 

        private void InitializeService()
        {
            // These values must be set before the service is handed to ServiceBase.Run. The flags
            // also tell the service manager which controls to send.
            ServiceName = WindowsServiceConfig.ServiceName;
            CanStop = WindowsServiceConfig.CanStop;
            CanPauseAndContinue = WindowsServiceConfig.CanPauseAndContinue;
            CanShutdown = WindowsServiceConfig.CanShutDown;
            CanHandlePowerEvent = WindowsServiceConfig.CanHandlePowerEvent;
        }

        // Protected Methods (8) 

        /// <summary>
        /// Cand serviceul este pornit.
        /// </summary>
        protected override void OnStart(string[] args)
        {                                                                    
            // The start parameters from the service manager are passed to the worker unchanged.
            instanceWP.Start(args);
        }

        /// <summary>
        /// Cand serviceul este oprit.
        /// </summary>
        protected override void OnStop()
        {
            instanceWP.Stop();
        }

        /// <summary>
        /// Cand serviceul ruleaza in background i se apasa butonul pause
        /// </summary>
        protected override void OnPause()
        {
            if (CanPauseAndContinue)
            {
                instanceWP.Pause();
                return;
            }
            
            base.OnPause();
        }

        /// <summary>
        /// Cand serviceul ruleaza in background i se apasa pe butonul continue.
        /// </summary>
        protected override void OnContinue()
        {
            if (CanPauseAndContinue)
            {
                instanceWP.Continue();
                return;
            }
            
            base.OnContinue();
        }

        protected override bool OnPowerEvent(System.ServiceProcess.PowerBroadcastStatus powerStatus)
        {
            if (CanHandlePowerEvent)
            {
                // The worker's answer becomes the service's reply to the power event.
                return instanceWP.PowerChange(powerStatus);
            }

            return base.OnPowerEvent(powerStatus);
        }

        /// <summary>
        /// Cand serviceul se inchide e apelat acest event handler.
        /// </summary>
        protected override void OnShutdown()
        {
            // When CanShutdown is false, the base handler runs instead of the worker.
            if (CanShutdown)
            {
                instanceWP.Shutdown();
                return;
            }
            
            base.OnShutdown();
        }       

        #endregion Methods
    }
}
