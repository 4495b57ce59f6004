/*
 * Lists the requests accepted by WinServiceController.Command; VerifyVersion succeeds without
 * doing anything.
 */
using System.ServiceProcess;

namespace VelroVik.Framework.WinServiceAdministration
{
    public enum WinServiceOperation
    {
        Start,
        Stop,
        Pause,
        Continue,
        VerifyVersion
    }
}
