/*
 * Sends start, stop, pause and continue requests to the configured Windows service through one
 * shared ServiceController. The controller is created with the service name from
 * WindowsServiceConfiguration, so first use depends on that configuration loading. Command
 * refreshes the cached status, skips requests the service already satisfies, and checks the
 * configured can-flags through GenericWindowsService. It reports the outcome as a bool with a
 * message instead of throwing.
 */
using System;
using System.Windows.Forms;
using VelroVik.Framework.WinServiceAdministration.Configuration;
using System.ServiceProcess;

namespace VelroVik.Framework.WinServiceAdministration
{    
    public class WinServiceController
    {      
        #region Fields (2)

        private static volatile WinServiceController instance = null;
        private static readonly object sync = new object();
        /// <summary>
        /// The controller is static even though the singleton owns it, and it is set once in
        /// Initialize.
        /// </summary>
        private static ServiceController servController;

        #endregion Fields

        #region Constructors (1)

        private WinServiceController()
        {
            Initialize();
        }
     
        #endregion Constructors

        #region Properties (5)

        public static WinServiceController Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (sync)
                    {
                        if (instance == null)
                        {
                            instance = new WinServiceController();
                        }
                    }
                }
                return instance;
            }
        }

        private bool IsStarted
        {
            // Any status other than Stopped counts as started, so a service that is StartPending
            // or Paused is not started again.
            get { return (servController.Status != ServiceControllerStatus.Stopped); }
        }

        private bool IsStoped
        {
            get
            {
                // Stop is skipped when the service is already stopped or stopping; a paused
                // service is still stopped.
                return (servController.Status == ServiceControllerStatus.Stopped || servController.Status == ServiceControllerStatus.StopPending);
            }
        }

        private bool IsPaused
        {
            get
            {
                return (servController.Status == ServiceControllerStatus.Paused || servController.Status == ServiceControllerStatus.PausePending);
            }
        }

        private bool IsInContinue
        {
            get
            {
                // Only ContinuePending skips the request, so a Running service still receives the
                // Continue call.
                return (servController.Status == ServiceControllerStatus.ContinuePending);
            }
        }

        #endregion Properties

        #region Methods (4)

        // Public Methods (1) 

        public bool Command(WinServiceOperation operation, out string msg)
        {
            // The result starts as success, so a skipped request returns true with an empty
            // message.
            bool retCode = true;
            msg = string.Empty;

            try
            {
                // The status is cached by the controller, so it is read again for each command.
                servController.Refresh();
                switch (operation)
                {
                    case WinServiceOperation.Start:
                        if (IsStarted) break;
                        // The call returns once the request is sent and does not wait for the
                        // service to reach Running.
                        servController.Start(new string[] { });
                        break;
                    case WinServiceOperation.Stop:
                        if (IsStoped) break;
                        // GenericWindowsService.Instance builds the service object in this process
                        // and reads CanStop from configuration. The check therefore follows the
                        // settings file rather than the running service.
                        if (!GenericWindowsService.Instance.CanStop)
                        {
                            retCode = false;
                            msg = "The service does not have Stop rigths.";
                            break;
                        }
                        servController.Stop();
                        break;
                    case WinServiceOperation.Pause:
                        if (IsPaused) break;
                        if (!GenericWindowsService.Instance.CanPauseAndContinue)
                        {
                            retCode = false;
                            msg = "The service does not have Pause rigths.";
                            break;
                        }
                        servController.Pause();
                        break;
                    case WinServiceOperation.Continue:
                        if (IsInContinue) break;
                        if (!GenericWindowsService.Instance.CanPauseAndContinue)
                        {
                            retCode = false;
                            msg = "The service does not have Continue rigths.";
                            break;
                        }
                        servController.Continue();
                        break;
                    // Nothing is checked for this operation, and it returns true with an empty
                    // message.
                    case WinServiceOperation.VerifyVersion:
                        break;
                    default:
                        retCode = false;
                        msg = "The operation is not supported.";
                        break;
                }                                
            }
            catch (Exception e)
            {
                // Exceptions from the controller, such as those raised for a service that is not
                // installed, become a false result with the exception text appended.
                retCode = false;
                msg = "The operation encountered an error!\r\n" + e.Message;
            }

            return retCode;
        }

        // Private Methods (1) 
        private void Initialize()
        {
            servController = new ServiceController();
            servController.ServiceName = WindowsServiceConfiguration.WindowsServiceManagement.ServiceName;            
        }

        #endregion Methods
    }
}
