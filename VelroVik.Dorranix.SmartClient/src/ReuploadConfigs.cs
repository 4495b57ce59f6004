/*
 * Sends this client's configuration to the gateway again when the server calls for it.
 * UploadConfiguration picks a full package when a reset is needed, or a partial one for virtual
 * installation keys that don't include this client's own key. It posts the package synchronously
 * and saves locally on success. UploadToServer wraps SendConfiguration, logs failures through
 * ExceptionLogger, and resets or reconfigures the Mivenix proxy after web errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Diagnostics;
using System.ServiceProcess;
using VelroVik.Dorranix.MivenixProxyHelper;
using VelroVik.Dorranix.Gateway.SyncProcessing.Proxy;
using VelroVik.Dorranix.Ca.TransactionData;

namespace VelroVik.Dorranix.SmartClient
{
   public class ReuploadConfigs:BaseSender
    {
       public ReuploadConfigs()
           : base(true)
       {
       }
       protected override bool PreProcessPackage(bool hasVirtual = false)
       {
           return true;
       }
       public override bool PostProcessPackage()
        {
            return true;
        }

       protected override bool UploadConfiguration()
       {
           try
           {
               var uploadedSuccesfully = true;
               var virtualInstallationKeyToSend = new List<string>();
               if (configBusiness.HasVirtual)
               {
                   virtualInstallationKeyToSend = CheckPartialResetConfiguration();
               }
               var needReupload = CheckResetConfiguration();
               string client = configBusiness.GetInstallationKey();
               BinaryTransactionPackage package = null;
               // Partial sending needs at least one virtual key and requires that this client's
               // own key isn't among them. For example, keys [A, B] with client C send a partial
               // package for A and B, while [A, C] sends nothing unless a full reupload is due.
               var sendPartialyConfiguration = virtualInstallationKeyToSend.Any() && !virtualInstallationKeyToSend.Contains(client);
               if (needReupload)
               {
                   package = configBusiness.GetAllConfigurationPackage();
               }
               else if (sendPartialyConfiguration)
               {
                   package = configBusiness.GePartialConfigurationPackage(virtualInstallationKeyToSend);
               }
               else
               {
                   return true;
               }

               // A missing package counts as nothing to do, so the method reports success.
               if (package == null)
               {
                   return true;
               }

               installationKey = package.PackageIdentification.InstallationKey;
               configProxy = new GatewaySyncRequestService();
               configProxy.Url = UrlConfig;
               if (ProxySettings != null && ProxySettings.Count > 0 && ConfigurationBuilder.Instance.NeedProxySettins)
               {
                   ProxySettingHelper.ConfigureProxyServer(configProxy, proxySettings);
               }

               // The local Save runs only after the server accepts the package, and its result
               // becomes the return value. A server refusal is logged and returns false.
               uploadedSuccesfully = configProxy.ProcessPackage(package);
               if (uploadedSuccesfully)
               {
                   uploadedSuccesfully = configBusiness.Save();
               }
               else
               {
                   Exception saveException = new Exception("Configuration has failed to be saved on server");
                   ExceptionLogger.Instance.AddError(saveException, installationKey);
               }
               configProxy.Dispose();
               return uploadedSuccesfully;
           }
           catch (Exception ex)
           {
               configProxy.Dispose();
               ExceptionLogger.Instance.AddError(ex, installationKey);
           }
           return false;
       }

       protected override bool UploadToServer()
       {
           IsRunning = true;
           try
           {
               if (!SendConfiguration())
               {
                   return false;
               }
           }
           catch (Exception exc)
           {
               // Only web exceptions touch the proxy setup: without proxy settings the Mivenix
               // proxy is reset, otherwise it is configured again.
               if (exc is WebException)
               {
                   if (!ConfigurationBuilder.Instance.NeedProxySettins)
                   {
                       ResetMivenixProxy();
                   }
                   else
                   {
                       ConfigMivenixProxy();
                   }
               }
               ExceptionLogger.Instance.AddError(exc, installationKey);
           }
           finally
           {
               proxy.Dispose();
               IsRunning = false;
           }
           // A caught exception still ends in true here; only a false from SendConfiguration
           // returns false. On every path the finally block disposes proxy and clears IsRunning.
           return true;
       }
       public override object Process(object param)
       {
           return base.Process(param);
       }
    }
}
