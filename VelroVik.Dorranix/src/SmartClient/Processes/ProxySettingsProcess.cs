/*
 * Runs a new ProxySettingsCommand through the inherited ExecuteCommand and returns the command's
 * Result list. That list can be null when no matching settings file was found.
 */
namespace VelroVik.Dorranix.SmartClient.Processes
{
    using System.Collections.Generic;
    using VelroVik.Framework.Business;
    using VelroVik.Dorranix.SmartClient.Business;
    using VelroVik.Dorranix.SmartClient.Commands;

    public class ProxySettingsProcess : CrudProcess<object>
    {
        public List<ProxySettingsValues> GetProxyValues()
        {
            ProxySettingsCommand command = this.ExecuteCommand<ProxySettingsCommand>(new ProxySettingsCommand());

            return command.Result;
        }
    }
}
