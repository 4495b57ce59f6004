/*
 * Maps service lifecycle events onto the shared sender manager: Start and Continue start its pool,
 * while Pause, Stop, Shutdown and any power change stop it.
 */
using VelroVik.Framework.WinServiceAdministration;
using System.ServiceProcess;


namespace VelroVik.Dorranix.SmartClient
{
    public class SmartClientWorker : IWorkerProcess
    {
        #region Constructors

        public SmartClientWorker()
        {
        }

        #endregion

        #region IWindowsServiceWorkerProcess Members

        public void Continue()
        {
            AsyncSenderManager.Instance.Start();
        }

        public void Pause()
        {
            AsyncSenderManager.Instance.Stop();
        }

        /// <summary>
        /// Stops the pool for every power status, resume included, and returns true.
        /// </summary>
        public bool PowerChange(PowerBroadcastStatus powerStatus)
        {
            AsyncSenderManager.Instance.Stop();
            return true;
        }

        public void Stop()
        {
            AsyncSenderManager.Instance.Stop();
        }


        public void Shutdown()
        {
            AsyncSenderManager.Instance.Stop();
        }

        public void Start(string[] args)
        {
            AsyncSenderManager.Instance.Start();
        }

        #endregion
    }
}
