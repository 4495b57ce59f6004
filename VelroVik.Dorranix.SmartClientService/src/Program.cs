using System.ServiceProcess;
using VelroVik.Dorranix.SmartClient;
using VelroVik.Framework.WinServiceAdministration;
using VelroVik.Framework.WinServiceAdministration.Configuration;

namespace VelroVik.Dorranix.SmartClientService
{
    /// <summary>
    /// The Windows service program: runs SmartClientWorker in GenericWindowsService.
    /// </summary>
    class Program
    {
        static void Main()
        {
            // WindowsServiceConfiguration reads the service settings from this program's own
            // configuration when the process runs under this name.
            ServiceProcessInstallInformation.ServiceProcessName = "VelroVik.Dorranix.SmartClientService";
            GenericWindowsService.Instance.WorkerClassInstance = new SmartClientWorker();
            ServiceBase.Run(GenericWindowsService.Instance);
        }
    }
}
