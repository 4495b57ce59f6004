/*
 * Collects exceptions in memory and sends them to the gateway in batches. AddError turns each
 * exception into an XML-formatted DorranixException and stamps it with an installation key and
 * host address. If an error with the same message is already pending it is dropped; otherwise it
 * is passed to the General exception policy and queued. Process later drains the queue into one
 * compressed ERR package and sends it through the async gateway proxy. The single instance is
 * handed to ConfigurationBuilder at construction, and AddError and GetErrorpackage both lock on
 * it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using VelroVik.Dorranix.MivenixProxyHelper;
using VelroVik.Dorranix.Gateway.AsyncProcessing.Proxy;
using VelroVik.Dorranix.Ca.TransactionData;
using VelroVik.Dorranix.SmartClient.Business;
using ValnoNia.Domain;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace VelroVik.Dorranix.SmartClient
{
    public class ExceptionLogger :ISender
    {
        private static readonly ExceptionLogger instance;

        /// <summary>
        /// The instance is built before the serializer is assigned, which works because the private
        /// constructor never uses the serializer.
        /// </summary>
        static ExceptionLogger()
        {
            instance = new ExceptionLogger();
            serializer = new XmlSerializer(typeof(DorranixException));
        }
        /// <summary>
        /// Pending errors are keyed by a fresh Guid, and the Hashtable is wrapped as synchronized
        /// so single operations are serialized.
        /// </summary>
        private volatile Hashtable errors;
        private static volatile XmlSerializer serializer;
        protected string url = string.Empty;

        private ExceptionLogger()
        {
            errors = Hashtable.Synchronized(new Hashtable());
            // Field initializers, proxy among them, have already run at this point, so
            // configuration can set Url and ProxySettings, which both write through to proxy.
            ConfigurationBuilder.Instance.Configure(this);
        }
        public static ExceptionLogger Instance
        {
            get
            {
                return instance;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void AddError(Exception ex, string installationKey)
        {
            StringWriter sw = new StringWriter();
            ExceptionFormatter errorFormatter = new XmlExceptionFormatter(sw,ex);
            errorFormatter.Format();

            // The formatter's XML is reread as an DorranixException.
            MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(sw.GetStringBuilder().ToString().ToCharArray()));
            sw.Dispose();
            DorranixException mex;
            mex = (DorranixException)serializer.Deserialize(ms);
            ms.Dispose();
            // An empty key falls back to the first configured installation key.
            mex.InstallationKey = installationKey;
            if (string.IsNullOrEmpty(installationKey) && ConfigurationBuilder.Instance.InstallationKeys.Count > 0)
            {
                mex.InstallationKey = ConfigurationBuilder.Instance.InstallationKeys[0];
            }

            if (string.IsNullOrEmpty(ConfigurationBuilder.Instance.ExternallIpAddress))
            {
                mex.HostIp = ConfigurationBuilder.Instance.IpAddress; 
            }
            else
            {
                mex.HostIp = "Externall ip - " +  ConfigurationBuilder.Instance.ExternallIpAddress;
            }
            // Duplicates are matched by message text only, and only against errors not yet sent. A
            // second exception with the same message returns here and skips both the policy and
            // the queue. Once GetErrorpackage clears the table, the same message is accepted
            // again.
            foreach (DorranixException item in errors.Values)
            {
                if (mex.Message == item.Message)
                { 
                    return;
                }
            }
            // The policy handles the original exception, not the rebuilt copy, and only errors
            // that pass the duplicate check reach it.
            ExceptionPolicy.HandleException(ex, "General");
            errors.Add(Guid.NewGuid(), mex);
        }

        public void Process()
        {
            try
            {
                BinaryTransactionPackage package;
                // Any exception while building or sending the package is caught and discarded, so
                // Process never throws to its caller.
                if ((package = GetErrorpackage()) != null)
                {
                    proxy.ProcessPackage(package);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Synchronized on the instance as AddError is, so no error is added between the copy and
        /// the clear.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private BinaryTransactionPackage GetErrorpackage()
        {
            // Returns null when nothing is pending, which makes Process send nothing.
            if (errors == null || errors.Values.Count == 0)
            {
                return null;
            }
            List<GenericEntity> items = new List<GenericEntity>();
            foreach (DorranixException item in errors.Values)
            {
                items.Add(item);
            }
            // Items are copied to a list before the clear, so the package holds exactly the errors
            // pending at this moment.
            errors.Clear();
            BinaryTransactionPackage package = new BinaryTransactionPackage();
            PackageIdentification packageIdentification;
            packageIdentification = new PackageIdentification();
            packageIdentification.SendingDate = DateTime.Now;
            packageIdentification.TransactionType = PackageType.ERR;
            // The whole batch carries the installation key of the first item enumerated. Hashtable
            // order is unspecified, so when errors from several keys are pending, any one of those
            // keys may be chosen.
            packageIdentification.InstallationKey = ((DorranixException)items[0]).InstallationKey;
            // The IpAddress field carries both the local address and the client assembly version.
            packageIdentification.IpAddress = ConfigurationBuilder.Instance.IpAddress + " - SmartClient Version - " + ConfigurationBuilder.Instance.AssemblyVersion;
            package.PackageIdentification = packageIdentification;
            package.Detail = PreprocessingUtils.GetZippedBinaryDetailTransaction(items);
            package.CompressionLevel = ConfigurationBuilder.Instance.CompressionLevel;
            package.CompressionMode = ConfigurationBuilder.Instance.CompressionMode;
            return package;
        }
        public string Url
        {
            get { return url; }
            // Setting Url also points the gateway proxy at the same address.
            set
            {
                proxy.Url = value;
                url = value;
            }
        }

        public string UrlConfig
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                
            }
        }


        public int BatchSize
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {

            }
        }

        public int StatusId
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                
            }
        }

        public string ConnectionString
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                
            }
        }


        public int InstallationId
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                
            }
        }

        protected GatewayAsyncRequestService proxy = new GatewayAsyncRequestService();

        private List<ProxySettingsValues> proxySettings = new List<ProxySettingsValues>();

        public List<ProxySettingsValues> ProxySettings
        {
            get { return proxySettings; }
            // Null or an empty list is stored without changing the proxy's server settings; only a
            // non-empty list configures them.
            set
            {
                proxySettings = value;

                if (proxySettings != null && proxySettings.Count > 0)
                {
                    ProxySettingHelper.ConfigureProxyServer(proxy, proxySettings);
                }
            }
        }
    }
}
