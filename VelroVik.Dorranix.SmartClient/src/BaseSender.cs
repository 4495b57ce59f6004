/*
 * Base for workers that push batches of queued records to a gateway web service, optionally
 * sending pending configuration first. Process holds a writer lock for the connection string and
 * calls UploadToServer. UploadToServer sends configuration if allowed, has the subclass build
 * either one package or a list of per-installation packages in PreProcessPackage, posts them with
 * a fresh async client, then calls PostProcessPackage. ConnectionString must be set before this
 * runs. Errors are logged against the last known installation key rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ValnoNia.Domain;
using VelroVik.Dorranix.Ca.TransactionData;
using VelroVik.Dorranix.MivenixProxyHelper;
using VelroVik.Dorranix.Gateway.AsyncProcessing.Proxy;
using VelroVik.Dorranix.Gateway.SyncProcessing.Proxy;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using System.Net;

namespace VelroVik.Dorranix.SmartClient
{
    public abstract class BaseSender : ISender
    {
        #region Members

        /// <summary>
        /// Proxy entries applied to both web service clients; when null or empty this class sets no
        /// proxy.
        /// </summary>
        protected List<VelroVik.Dorranix.SmartClient.Business.ProxySettingsValues> proxySettings;
        /// <summary>
        /// Handed by subclasses to the queue as the size of each dequeued batch.
        /// </summary>
        protected int batchSize;
        // Specific tu the message to prepare
        protected int statusId;
        /// <summary>
        /// Client for data packages; UploadToServer replaces it with a new instance on each run and
        /// disposes it afterwards.
        /// </summary>
        protected GatewayAsyncRequestService proxy = new GatewayAsyncRequestService();
        /// <summary>
        /// Client for configuration calls; each configuration method replaces it with a new
        /// instance and disposes it when done.
        /// </summary>
        protected GatewaySyncRequestService configProxy = new GatewaySyncRequestService();
        protected string connectionString = string.Empty;
        protected VelroVik.Dorranix.SmartClient.Business.MessageQueue messageProcessor;
        protected string url = string.Empty;
        protected string urlConfig = string.Empty;
        private string configFileName = string.Empty;
        private string shipmentFileName = string.Empty;
        /// <summary>
        /// True while UploadToServer runs; reads and writes go through Locker.
        /// </summary>
        public bool IsRunning = false;
        /// <summary>
        /// Single package built by the list overload of FormatTransactionPackage and sent when
        /// virtual installations are off.
        /// </summary>
        protected BinaryTransactionPackage transaction;
        /// <summary>
        /// List of virtual transactions.
        /// </summary>
        protected List<BinaryTransactionPackage> virtualtransactions = new List<BinaryTransactionPackage>();
        /// <summary>
        /// Entities to set as processed.
        /// </summary>
        public List<GenericEntity> EntitiesToPreprocess;
        protected int installationId;
        /// <summary>
        /// Every error log entry is tagged with this key, so it is empty until a package or
        /// configuration has been built.
        /// </summary>
        protected string installationKey = string.Empty;
        protected string mivenixVersion;
        protected readonly object Locker = new object();
        protected PackageType packageType;
        private Installation currentInstalation;
        private PackageIdentification packageIdentification;
        /// <summary>
        /// Fixed at construction; when false UploadToServer never sends configuration.
        /// </summary>
        protected bool canSendConfigurations;
        protected VelroVik.Dorranix.SmartClient.Business.ConfigurationBusiness configBusiness;
        #endregion

        #region Constructors

        public BaseSender(bool canSendConfigurations)
        {
            this.canSendConfigurations = canSendConfigurations;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Also pushed onto the current client, but the stored value matters more: UploadToServer
        /// builds a new client from it on every run.
        /// </summary>
        public string Url
        {
            get { return url; }
            set
            {
                this.proxy.Url = value;
                url = value;
            }
        }

        /// <summary>
        /// UploadConfiguration and both check methods build their own client from this value each
        /// time.
        /// </summary>
        public string UrlConfig
        {
            get { return urlConfig; }
            set
            {
                this.configProxy.Url = value;
                urlConfig = value;
            }
        }

        public int BatchSize
        {
            get { return batchSize; }
            set { batchSize = value; }
        }

        public int StatusId
        {
            get { return statusId; }
            set { statusId = value; }
        }

        public string MivenixVersion
        {
            get { return mivenixVersion; }
            set { mivenixVersion = value; }
        }

        /// <summary>
        /// Setting this builds configBusiness and messageProcessor and reads the mivenix version
        /// from the database, so it must be set before any upload or formatting method runs.
        /// </summary>
        public string ConnectionString
        {
            get { return connectionString; }
            set
            {
                connectionString = value;

                // Create config processor
                configBusiness = new VelroVik.Dorranix.SmartClient.Business.ConfigurationBusiness(connectionString);
                MivenixVersion = configBusiness.GetMivenixVersion();
                messageProcessor = new VelroVik.Dorranix.SmartClient.Business.MessageQueue(connectionString);
            }
        }

        /// <summary>
        /// Setting the list applies it at once to both existing clients.
        /// </summary>
        public List<VelroVik.Dorranix.SmartClient.Business.ProxySettingsValues> ProxySettings
        {
            get
            {
                return proxySettings;
            }
            set
            {
                proxySettings = value;
                ConfigMivenixProxy();
            }
        }

        #endregion
        #region Methods
        #region Abstract Methods
        protected abstract bool PreProcessPackage(bool hasVirtual = false);

        public abstract bool PostProcessPackage();

        #endregion

        #region Public methods

        /// <summary>
        /// Applies the settings only when the list has entries; unlike the per-call setup it does
        /// not consult NeedProxySettins.
        /// </summary>
        protected void ConfigMivenixProxy()
        {
            if (ProxySettings != null && ProxySettings.Count > 0)
            {
                if (proxy != null)
                {
                    ProxySettingHelper.ConfigureProxyServer(proxy, proxySettings);
                }
                if (configProxy != null)
                {
                    ProxySettingHelper.ConfigureProxyServer(configProxy, proxySettings);
                }
            }
        }

        /// <summary>
        /// Clears any proxy on both clients so they connect without one.
        /// </summary>
        protected void ResetMivenixProxy()
        {
            if (proxy != null)
            {
                this.proxy.Proxy = null;
            }
            if (configProxy != null)
            {
                this.configProxy.Proxy = null;
            }
        }

        /// <summary>
        /// Runs UploadConfiguration under the writer lock for this connection string, waiting with
        /// no time limit. Failures are logged and the result is true whether or not the upload
        /// worked, so the data upload in UploadToServer still goes ahead.
        /// </summary>
        protected bool SendConfiguration()
        {
            var configWriterLock = ReadWriterLockHelper.GetWriterLock(ConnectionString);
            configWriterLock.AcquireWriterLock(Timeout.Infinite);
            try
            {
                UploadConfiguration();
            }
            catch (Exception x)
            {
                ExceptionLogger.Instance.AddError(x, installationKey);
            }
            finally
            {
                configWriterLock.ReleaseWriterLock();
            }
            return true;
        }

        /// <summary>
        /// When configBusiness reports IsUpdated, or hands back no package, nothing is sent and the
        /// result is true. Exceptions from the web call are not caught here; SendConfiguration logs
        /// them.
        /// </summary>
        protected virtual bool UploadConfiguration()
        {
            bool result = true;

            //Get new configuration
            BinaryTransactionPackage package = null;

            if (!configBusiness.IsUpdated)
            {
                package = configBusiness.GetNewConfigurationPackage(false);
            }

            // No configuration to be sent
            if (package == null)
            {
                return true;
            }

            // Remembered so later error logs carry this installation's key.
            installationKey = package.PackageIdentification.InstallationKey;
            
            //WebService
            this.configProxy = new GatewaySyncRequestService();
            this.configProxy.Url = UrlConfig;
            // Proxy settings are applied only when a list exists and the shared configuration asks
            // for a proxy.
            if (ProxySettings != null && ProxySettings.Count > 0 &&
                                ConfigurationBuilder.Instance.NeedProxySettins)
            {
                ProxySettingHelper.ConfigureProxyServer(this.configProxy, proxySettings);
            }

            // Save runs only after the server accepts the package; a rejection is logged and
            // returns false with nothing saved. The client is disposed whether or not the call
            // throws.
            try
            {
                //Send package
                result = configProxy.ProcessPackage(package);

                //If success, Save configs
                if (result)
                    result = configBusiness.Save();

                //Failed to save configuration
                else
                {
                    Exception ex = new Exception("Configuration has failed to be saved on server");
                    ExceptionLogger.Instance.AddError(ex,installationKey);
                }
            }
            finally
            {
                configProxy.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Check if configration has been updated
        /// </summary>
        protected bool CheckResetConfiguration()
        {
            // Any failure, including while building the request, is logged and returns false, the
            // same answer as a server reply of no update.
            try
            {
                this.configProxy = new GatewaySyncRequestService();
                this.configProxy.Url = UrlConfig;
                if (ProxySettings != null && ProxySettings.Count > 0 &&
                                ConfigurationBuilder.Instance.NeedProxySettins)
                {
                    ProxySettingHelper.ConfigureProxyServer(this.configProxy, proxySettings);
                }

                // The request carries only identification, type RST with no detail, using the
                // installation key and version from configBusiness.
                BinaryTransactionPackage package = new BinaryTransactionPackage();
                PackageIdentification identification = new PackageIdentification();
                package.PackageIdentification = identification;
                identification.InstallationKey = configBusiness.GetInstallationKey();
                identification.TransactionType = PackageType.RST;
                identification.SendingDate = DateTime.Now;
                identification.SmartClientVersion = configBusiness.GetFullVersion;
                identification.IpAddress = VelroVik.Dorranix.SmartClient.Helpers.DNSUtility.GetIpAddress();
                return configProxy.CheckIfHasToBeUpdated(package);
            }
            catch (Exception ex)
            {
                ExceptionLogger.Instance.AddError(ex, installationKey);
            }
            finally
            {
                configProxy.Dispose();
            }
            return false;
        }

        /// <summary>
        /// Same request as CheckResetConfiguration but with type PRST, returning the server's list.
        /// A failure is logged and yields an empty list, which looks the same as a reply listing
        /// nothing.
        /// </summary>
        protected List<string> CheckPartialResetConfiguration()
        {
            try
            {
                this.configProxy = new GatewaySyncRequestService();
                this.configProxy.Url = UrlConfig;
                if (ProxySettings != null && ProxySettings.Count > 0 &&
                                ConfigurationBuilder.Instance.NeedProxySettins)
                {
                    ProxySettingHelper.ConfigureProxyServer(this.configProxy, proxySettings);
                }

                BinaryTransactionPackage package = new BinaryTransactionPackage();
                PackageIdentification identification = new PackageIdentification();
                package.PackageIdentification = identification;
                identification.InstallationKey = configBusiness.GetInstallationKey();
                identification.TransactionType = PackageType.PRST;
                identification.SendingDate = DateTime.Now;
                identification.SmartClientVersion = configBusiness.GetFullVersion;
                identification.IpAddress = VelroVik.Dorranix.SmartClient.Helpers.DNSUtility.GetIpAddress();
                return configProxy.CheckIfHasToBeUpdatedPartially(package);
            }
            catch (Exception ex)
            {
                ExceptionLogger.Instance.AddError(ex,installationKey);
            }
            finally
            {
                configProxy.Dispose();
            }

            return new List<string>();
        }

        /// <summary>
        /// Builds one package per entry into virtualtransactions, cleared first so last run's
        /// packages are not sent again. A non-empty key becomes the package's installation key; the
        /// empty key gets the installation read from messageProcessor, which also becomes
        /// installationKey for logging. For example keys A, B and empty give three packages, keyed
        /// A, B and the current installation.
        /// </summary>
        protected virtual void FormatTransactionPackage(Dictionary<string, List<GenericEntity>> data)
        {
            virtualtransactions.Clear();

            foreach (var item in data)
            {
                if (!string.IsNullOrEmpty(item.Key))
                {
                    packageIdentification = new PackageIdentification();
                    packageIdentification.IpAddress = ConfigurationBuilder.Instance.IpAddress;
                    packageIdentification.SendingDate = DateTime.Now;
                    packageIdentification.TransactionType = packageType;
                    packageIdentification.InstallationKey = item.Key;
                    packageIdentification.SmartClientVersion = configBusiness.GetFullVersion;

                    var package = new BinaryTransactionPackage();
                    package.PackageIdentification = packageIdentification;
                    package.Detail = PreprocessingUtils.GetZippedBinaryDetailTransaction(item.Value);

                    package.CompressionLevel = ConfigurationBuilder.Instance.CompressionLevel;
                    package.CompressionMode = ConfigurationBuilder.Instance.CompressionMode;
                    virtualtransactions.Add(package);
                }
                else
                {
                    currentInstalation = messageProcessor.GetInstallation();

                    packageIdentification = new PackageIdentification();
                    packageIdentification.IpAddress = ConfigurationBuilder.Instance.IpAddress;
                    packageIdentification.SendingDate = DateTime.Now;
                    packageIdentification.TransactionType = packageType;
                    packageIdentification.InstallationKey = currentInstalation.Value;
                    packageIdentification.SmartClientVersion = configBusiness.GetFullVersion;

                    installationKey = currentInstalation.Value;
                    var package = new BinaryTransactionPackage();
                    package.PackageIdentification = packageIdentification;
                    package.Detail = PreprocessingUtils.GetZippedBinaryDetailTransaction(item.Value);

                    package.CompressionLevel = ConfigurationBuilder.Instance.CompressionLevel;
                    package.CompressionMode = ConfigurationBuilder.Instance.CompressionMode;
                    virtualtransactions.Add(package);
                }
            }
        }

        /// <summary>
        /// Puts all records into the single transaction package under the installation read from
        /// the database; used when virtual installations are off.
        /// </summary>
        protected virtual void FormatTransactionPackage(List<GenericEntity> data)
        {
            currentInstalation = messageProcessor.GetInstallation();

            packageIdentification = new PackageIdentification();
            packageIdentification.IpAddress = ConfigurationBuilder.Instance.IpAddress;
            packageIdentification.SendingDate = DateTime.Now;
            packageIdentification.TransactionType = packageType;
            packageIdentification.InstallationKey = currentInstalation.Value;
            packageIdentification.SmartClientVersion = configBusiness.GetFullVersion;

            installationKey = currentInstalation.Value;
            transaction = new BinaryTransactionPackage();
            transaction.PackageIdentification = packageIdentification;
            // Detail holds the zipped records; compression level and mode come from the shared
            // configuration.
            transaction.Detail = PreprocessingUtils.GetZippedBinaryDetailTransaction(data);

            transaction.CompressionLevel = ConfigurationBuilder.Instance.CompressionLevel;
            transaction.CompressionMode = ConfigurationBuilder.Instance.CompressionMode;
        }

        /// <summary>
        /// In order to support IThreadPoolOperation
        /// </summary>
        public virtual object Process(object param)
        {
            // Holds the writer lock for this connection string around the whole upload; any
            // exception is dropped and the result is true.
            var batchWriterLock = ReadWriterLockHelper.GetWriterLock(ConnectionString);
            batchWriterLock.AcquireWriterLock(Timeout.Infinite);
            try
            {
                UploadToServer();
            }
            catch
            {
            }
            finally
            {
                batchWriterLock.ReleaseWriterLock();
            }
            return true;
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Returns false when configuration sending or PreProcessPackage stops the run early, and
        /// true otherwise, even after a logged exception. The finally block runs on every path, so
        /// IsRunning is cleared and the current client disposed on early returns too.
        /// </summary>
        protected virtual bool UploadToServer()
        {
            bool success = false;
            lock (Locker)
            {
                IsRunning = true;
            }
            try
            {
                if (this.canSendConfigurations)
                {
                    if (!SendConfiguration())
                        return success;
                }

                // A fresh list each run, so PostProcessPackage sees only records gathered in this
                // cycle.
                EntitiesToPreprocess = new List<GenericEntity>();
                // The same HasVirtual flag decides which package the subclass builds and which one
                // is sent below, so the two stay in step.
                if (!PreProcessPackage(this.configBusiness.HasVirtual))
                {
                    return success;
                }

                // A new client is needed because the previous one was disposed in the last run's
                // finally block.
                proxy = new GatewayAsyncRequestService();
                proxy.Url = Url;
                if (ProxySettings != null && ProxySettings.Count > 0 &&
                                ConfigurationBuilder.Instance.NeedProxySettins)
                {
                    ProxySettingHelper.ConfigureProxyServer(proxy, proxySettings);
                }
                if (!this.configBusiness.HasVirtual)
                {
                    proxy.ProcessPackage(transaction);
                }
                else
                {
                    // Packages go out in order; an exception on one stops the rest and skips
                    // PostProcessPackage.
                    foreach (var item in virtualtransactions)
                    {
                        proxy.ProcessPackage(item);
                    }
                }
                PostProcessPackage();
            }
            catch (Exception ex)
            {

                // On a network error the proxy setup is cleared or reapplied, depending on
                // NeedProxySettins, before the error is logged.
                if (ex is WebException)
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
                ExceptionLogger.Instance.AddError(ex,installationKey);
            }
            finally
            {
                proxy.Dispose();
                lock (Locker)
                {
                    IsRunning = false;
                }
            }
            return true;
        }
        #endregion
    }
    #endregion
}
