/*
 * Loads the proxy settings list by running a ProxySettingsProcess inside the business flow of the
 * inherited ProcessManager. The delegate passes the list out through a captured local. The method
 * returns null when the flow throws, because every exception is swallowed. It also returns null
 * when the command found no stored settings file.
 */
namespace VelroVik.Dorranix.SmartClient.Business
{
    using System.Collections.Generic;
    using VelroVik.Framework.Business;
    using VelroVik.Dorranix.SmartClient.Processes;

    public class ProxySettingsDetection : DataSourceHelper
    {
        private string connectionString = string.Empty;

        public ProxySettingsDetection(string connectionString):base(connectionString)
        {
        }
        
        public List<ProxySettingsValues> GetProxySettings()
        {
            List<ProxySettingsValues> proxyValues = null;

            try
            {
                // The anonymous delegate writes to proxyValues, so the value it sets is visible
                // after the call returns.
                ProcessManager.ExecuteBusinessFlow(delegate
                                                       {
                                                           ProxySettingsProcess proxyProcess = new ProxySettingsProcess();
                                                           proxyValues = proxyProcess.GetProxyValues();
                                                           return;
                                                       });
            }
            catch
            {
            }
            return proxyValues;
        }
    }
}
