/*
 * Defines the contract that the service host forwards each control event to; PowerChange's result
 * answers the power event.
 */
using System.ServiceProcess;

namespace VelroVik.Framework.WinServiceAdministration
{
    public interface IWorkerProcess
    {
        void Start(string[] args);
        void Stop();
        void Pause();
        void Continue();
        bool PowerChange(PowerBroadcastStatus powerStatus);
        void Shutdown();
    }
}
