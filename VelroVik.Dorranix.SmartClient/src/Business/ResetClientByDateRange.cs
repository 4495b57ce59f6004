/*
 * Asks the server whether this installation must reset its uploaded data for a date range. If so,
 * it runs the local reset and reports success back. The constructor reads the installation key
 * from the database, points the web-service client at the configured server URL and applies the
 * installation's proxy settings. That leaves the object ready before AskServerForResetPeriod is
 * called.
 */
using System;
using System.Collections.Generic;
using ValnoNia.Domain;
using System.Web.Services;

using VelroVik.Framework.Business;
using NHibernate.Criterion;
using VelroVik.Dorranix.SmartClient.Processes;
using VelroVik.Dorranix.SmartClientWire;
using VelroVik.Dorranix.Gateway.AsyncProcessing.Proxy;

namespace VelroVik.Dorranix.SmartClient.Business
{
    public class ResetClientByDateRange : DataSource
    {
        public const string PRIMARY_KEY = "Id";
        public const string INS_KEY = "InstallationID";

        List<ProxySettingsValues> proxySettings;
        private string installationKey = string.Empty;
        /// <summary>
        /// A web-service client is created for each instance. The constructor sets its Url, and the
        /// ProxySettings setter configures its proxy.
        /// </summary>
        protected GatewayAsyncRequestService proxy = new GatewayAsyncRequestService();
        int order;

        public ResetClientByDateRange(string connectionString, int order)
            : base(connectionString)
        {
            // Reads the key through the inherited ProcessManager. A failure is logged and leaves
            // the key empty, and the empty key is then sent to the server as it is.
            this.installationKey = GetInstallationKey();
            this.order = order;
            proxy.Url = ConfigurationBuilder.Instance.ClientConfig.UrlServerData;
            this.ProxySettings = ConfigurationBuilder.Instance.InstallationsProxySettings;
        }

        /// <summary>
        /// The server reply carries the reset flag, the date range and a ServerId. The
        /// acknowledgement goes out only after the local reset flow completes. Any exception from
        /// either call or from the reset is logged and not rethrown, so a failed reset sends no
        /// acknowledgement.
        /// </summary>
        public void AskServerForResetPeriod()
        {
            try
            {
                ResetRangeResponse response = proxy.ShouldResetClient(installationKey);
                if (response.ShouldReset)
                {
                    ProcessManager.ExecuteBusinessFlow(delegate()
                    {
                        ResetUploadedProcess process = new ResetUploadedProcess();
                        process.ResetUploaded(response.DateStart, response.DateEnd);
                    });
                    ResetRangeRequest request = new ResetRangeRequest() { InstallationKey = installationKey, ServerId = response.ServerId, Success = true };
                    proxy.ClientResetResponse(request);
                }
            }
            catch (Exception ex)
            {
                Exception befEx = new Exception("Configuration has failed to be saved on server", ex);
                ExceptionLogger.Instance.AddError(befEx, installationKey);
            }
        }

        private string GetInstallationKey()
        {
            string installationKey = string.Empty;
            try
            {
                ProcessManager.ExecuteBusinessFlow(delegate()
                {
                    System.Collections.Generic.IList<Installation> installations = Process.GetObjectList<Installation>(new System.Collections.Generic.List<ICriterion>() { Expression.Eq("Key", INS_KEY) }, PRIMARY_KEY);
                    if (installations != null && installations.Count > 0)
                    {
                        installationKey = installations[0].Value;
                    }
                });
            }
            catch (Exception ex)
            {
                ExceptionLogger.Instance.AddError(ex, string.Empty);
            }
            return installationKey;
        }

        void ConfigMivenixProxy()
        {
            if (ProxySettings != null && ProxySettings.Count > 0)
            {
                VelroVik.Dorranix.MivenixProxyHelper.ProxySettingHelper.ConfigureProxyServer(proxy, ProxySettings);
            }
        }

        void ResetMivenixProxy()
        {
            proxy.Proxy = null;
        }

        public List<ProxySettingsValues> ProxySettings
        {
            get { return this.proxySettings; }
            // Setting the list also configures the client's proxy. A null or empty list leaves the
            // client's current proxy untouched.
            set
            {
                this.proxySettings = value;
                ConfigMivenixProxy();
            }
        }
    }
}
