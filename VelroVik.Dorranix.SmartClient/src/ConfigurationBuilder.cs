/*
 * Reads the SmartClientConfiguration section from the executable's config file when the singleton
 * is first touched, and exposes its values along with compression settings, local and external IP
 * addresses and the assembly version. Initialize runs under a lock on the type and a static flag.
 * It loads connection strings from an INI file, detects proxy settings from the first one, and
 * records connection status for each installation. Then, for each installation that has a key, it
 * asks the configuration service whether an update is needed and pushes the local configuration
 * package. Every read of NeedProxySettins resets the URLs, proxy and timeout of both services, so
 * the proxy must be set again after each read. Configure copies batch size, URLs and status id
 * onto a sender under the same lock.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Services.Protocols;
using VelroVik.Framework.Compression;
using VelroVik.Dorranix.Ca.TransactionData;
using VelroVik.Dorranix.MivenixProxyHelper;
using VelroVik.Dorranix.Gateway.AsyncProcessing.Proxy;
using VelroVik.Dorranix.Gateway.SyncProcessing.Proxy;
using VelroVik.Dorranix.SmartClient.Business;
using VelroVik.Dorranix.SmartClient.Configuration;
using VelroVik.Dorranix.SmartClient.Helpers;
using ValnoNia.Domain;
using PackageType = VelroVik.Dorranix.Ca.TransactionData.PackageType;

namespace VelroVik.Dorranix.SmartClient
{
    /// <summary>
    /// Process-wide singleton that reads the SmartClientConfiguration section, holds the gateway
    /// proxies and sets up connections to each installation once.
    /// </summary>
    public class ConfigurationBuilder
    {
        /// <summary>
        /// Public field filled once in the constructor; the values exposed by the properties below
        /// are copied out of it at that time.
        /// </summary>
        public ClientConfigSection SmartClientConfiguration;
        readonly ClientConfig _clientConfig;
        readonly ProcessingInfo _processingInfo;
        /// <summary>
        /// Filled by InitializeConnections without duplicates, then walked by both
        /// TestServerConnection and the loop in Initialize.
        /// </summary>
        readonly List<string> _connectionsStrings;
        
        /// <summary>
        /// Replaced as a whole, not merged, each time InitializeConnections runs.
        /// </summary>
        private Dictionary<int, string> _installtionKeys = new Dictionary<int, string>();

        /// <summary>
        /// Appended to in Initialize and handed to ProxySettingHelper and ExceptionLogger whenever
        /// a direct connection fails.
        /// </summary>
        private readonly List<ProxySettingsValues> _installationsProxySettings = 
            new List<ProxySettingsValues>();

        /// <summary>
        /// Compared with Equals, so the match is exact and case-sensitive; "all" is treated as a
        /// client list and fails to parse.
        /// </summary>
        private const string AllClients = "ALL";

        private readonly CompressionLevel _compressionLevel;
        private readonly CompressionMode _compressionMode;

        private readonly GatewayAsyncRequestService _proxy;
        private readonly GatewaySyncRequestService _configProxy;

        private readonly string _ipAddress;
        private readonly string _assemblyVersion;

        /// <summary>
        /// Static, and set only at the end of a fully successful Initialize; a partial run leaves
        /// it false.
        /// </summary>
        private static bool isConnectionInitialized;
        private string _connectionStringPath = string.Empty;
        private string _activeClients = string.Empty;
        /// <summary>
        /// The default 20 is overwritten in the constructor from ErrorLoggerTimeout.
        /// </summary>
        private readonly int _errorLoggerTimeout = 20;

        private readonly int _serverCheckingPeriod = 15;

        private readonly string _externallIpAddress = string.Empty;

        static ConfigurationBuilder()
        {
        }

        /// <summary>
        /// No access modifier makes this private, so only Nested can create the instance.
        /// </summary>
        ConfigurationBuilder()
        {
            // ReSharper disable once AssignmentInConstructor
            _proxy = new GatewayAsyncRequestService();
            _configProxy = new GatewaySyncRequestService();

            System.Configuration.Configuration cfg = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // If the section is missing or of another type, the as cast gives null and reading
            // Config on the next line throws, so building Instance fails.
            SmartClientConfiguration = cfg.GetSection("SmartClientConfiguration") as ClientConfigSection;
            _clientConfig = SmartClientConfiguration.Config;
            _processingInfo = SmartClientConfiguration.Processing;

            // Replaces the default of 15 above; exposed as ConnectionCheckingPeriod.
            _serverCheckingPeriod = SmartClientConfiguration.Config.ConnectionCheckingPeriod;
            _connectionsStrings = new List<string>();

            // Enum.Parse throws on an unknown name, which makes building Instance fail.
            _compressionLevel = (CompressionLevel)Enum.Parse(typeof(CompressionLevel), _clientConfig.CompressionLevel);
            _compressionMode = (CompressionMode)Enum.Parse(typeof(CompressionMode), _clientConfig.CompressionMode);
            // Both addresses are looked up once at construction and cached for the process
            // lifetime.
            _ipAddress = DNSUtility.GetIpAddress();
            _externallIpAddress = DNSUtility.GetExternalIp();
            _errorLoggerTimeout = SmartClientConfiguration.Config.ErrorLoggerTimeout;

            try
            {
                // If this throws, _assemblyVersion stays null; string.Format later renders a null
                // argument as an empty string, giving a version like "_X".
                _assemblyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Built lazily and thread-safely on first access through the nested class's static
        /// initializer.
        /// </summary>
        public static ConfigurationBuilder Instance
        {
            // ReSharper disable once UnusedMember.Local
            get { return Nested.instance; }
        }

        /// <summary>
        /// Does not depend on Initialize; all four values come straight from the config section.
        /// </summary>
        public void Configure(ISender sender)
        {
            // Locks on the type, which Initialize and Configure share.
            lock (typeof (ConfigurationBuilder))
            {
                sender.BatchSize = _clientConfig.MaxBatchSize;
                sender.Url = _clientConfig.UrlServerData;
                sender.UrlConfig = _clientConfig.UrlConfiguration;

                sender.StatusId = _clientConfig.StatusId;
            }
        }

        public void Initialize()
        {
            lock (typeof (ConfigurationBuilder))
            {
                // A failed run never sets the flag, so the next call tries again in full.
                if (isConnectionInitialized)
                {
                    return;
                }

                // Runs before the try below; exceptions raised while opening the INI file escape
                // Initialize, because InitializeConnections creates its loaders before its own
                // try.
                InitializeConnections();

                try
                {
                    // Proxy settings are read only from the first connection string; First throws
                    // when there are none, and that is caught below.
                    List<ProxySettingsValues> proxy =
                        new
                            ProxySettingsDetection(ConnectionsStrings.First()
                                ).GetProxySettings();
                    // Detection may return null or an empty list; in either case nothing is added.
                    if (proxy != null && proxy.Count > 0)
                    {
                        _installationsProxySettings.AddRange(proxy);
                    }

                    // NeedProxySettins also resets the URLs and clears the proxy, so the proxy is
                    // configured again inside each pass of the loop.
                    _proxy.Url = _clientConfig.UrlServerData;
                    _configProxy.Url = _clientConfig.UrlConfiguration;

                    // Writes connection status rows for every installation and catches its own
                    // errors, so its failures never stop the loop below.
                    TestServerConnection();

                    foreach (string conStr in ConnectionsStrings)
                    {
                        // Each pass makes two live calls with a 5-second timeout and clears the
                        // proxies, so settings from the previous pass do not carry over.
                        if (NeedProxySettins)
                        {
                            if (_installationsProxySettings != null)
                            {
                                ProxySettingHelper.ConfigureProxyServer(_proxy, _installationsProxySettings);
                                ProxySettingHelper.ConfigureProxyServer(_configProxy, _installationsProxySettings);
                                ExceptionLogger.Instance.ProxySettings = _installationsProxySettings;
                            }
                        }

                        // A fresh package is built for each installation, so identification fields
                        // from the previous one are not reused.
                        var packet = new BinaryTransactionPackage();

                        var pi = new PackageIdentification();
                        packet.PackageIdentification = pi;
                        InstallationsByDatabase installation =
                            new InstallationsByDatabase(conStr);
                        string key = installation.GetInstallationKey();
                        // Installations with no key get no version check and no configuration
                        // push.
                        if (!string.IsNullOrEmpty(key))
                        {
                            pi.InstallationKey = key;

                            pi.TransactionType = PackageType.Clientversion;

                            pi.SendingDate = DateTime.Now;
                            pi.IpAddress = DNSUtility.GetIpAddress();

                            var config = new ConfigurationBusiness(conStr);

                            // Sent as the assembly version, then an underscore, then the mivenix
                            // version.
                            pi.SmartClientVersion = string.Format("{0}_{1}", AssemblyVersion, config.GetMivenixVersion());

                            // The full configuration package is read from the database only when
                            // the server answers true.
                            if (_configProxy.CheckIfHasToBeUpdated(packet))
                            {
                                var configurationPackage = config.GetAllConfigurationPackage();
                                // The transaction type is overridden to CFG, whatever the package
                                // came with.
                                configurationPackage.PackageIdentification.TransactionType =
                                    PackageType.CFG;

                                // Saved locally only after the server accepts the package.
                                if (_configProxy.ProcessPackage(configurationPackage))
                                {
                                    config.Save();
                                }
                            }
                        }
                    }

                    // Reached only if every installation finished without an exception; a failure
                    // in one installation skips all the installations after it.
                    isConnectionInitialized = true;
                }

                catch (Exception exc)
                {
                    // The error is only logged; callers cannot tell from Initialize that it
                    // failed, except that a later call runs again.
                    ExceptionLogger.Instance.AddError(exc, string.Empty);
                }
            }
        }

        /// <summary>
        /// Each installation gets separate status entries for the configuration service and the
        /// data service; one endpoint failing does not stop checking the other.
        /// </summary>
        public void TestServerConnection()
        {
            try
            {
                // The URLs are set first, so the check works even if a previous NeedProxySettins
                // read or proxy change left other values.
                _proxy.Url = _clientConfig.UrlServerData;
                _configProxy.Url = _clientConfig.UrlConfiguration;

                foreach (string conStr in ConnectionsStrings)
                {
                    InstallationsByDatabase installation =
                        new InstallationsByDatabase(conStr);
                    // Status entries are inserted first; the two checks below then update them
                    // under CONFIG_ENTRY_STATUS and DATA_ENTRY_STATUS.
                    installation.
                        InsertStatusEntries();

                    if (NeedProxySettins)
                    {
                        if (_installationsProxySettings != null)
                        {
                            ProxySettingHelper.ConfigureProxyServer(_proxy, _installationsProxySettings);
                            ProxySettingHelper.ConfigureProxyServer(_configProxy, _installationsProxySettings);
                        }
                    }

                    try
                    {
                        // Only an exception counts as a failure here; the boolean returned by Init
                        // is not checked, so a false result is still recorded as established.
                        _configProxy.Init();
                        installation.
                            UpdateStatusEntries(InstallationsByDatabase.CONFIG_ENTRY_STATUS, "Connection is succesfully established", null);
                    }

                    catch (System.Net.WebException exc)
                    {
                        installation.
                            UpdateStatusEntries(InstallationsByDatabase.CONFIG_ENTRY_STATUS, "Unable to connect to the address - " + _configProxy.Url,
                                exc);
                    }

                    catch (Exception exc)
                    {
                        installation.
                            UpdateStatusEntries(InstallationsByDatabase.CONFIG_ENTRY_STATUS, "Unable to connect to remote server", exc);
                    }

                    try
                    {
                        _proxy.Init();
                        installation.
                            UpdateStatusEntries(InstallationsByDatabase.DATA_ENTRY_STATUS, "Connection is succesfully established", null);
                    }

                    catch (System.Net.WebException exc)
                    {
                        installation.
                            UpdateStatusEntries(InstallationsByDatabase.DATA_ENTRY_STATUS, "Unable to connect to the address - " + _proxy.Url, exc);
                    }

                    catch (Exception exc)
                    {
                        installation.
                            UpdateStatusEntries(InstallationsByDatabase.DATA_ENTRY_STATUS, "Unable to connect to remote server", exc);
                    }
                }
            }

            catch (Exception exc)
            {
                // A failure outside the inner tries, such as in InsertStatusEntries, ends the
                // checks for the remaining installations.
                ExceptionLogger.Instance.AddError(exc, string.Empty);
            }
        }

        /// <summary>
        /// Each read makes live calls with a 5-second timeout and clears any configured proxy.
        /// Returns true when either service fails to answer directly.
        /// </summary>
        public bool NeedProxySettins
        {
            get
            {
                _proxy.Url = _clientConfig.UrlServerData;
                _configProxy.Url = _clientConfig.UrlConfiguration;

                bool needProxyServer = false;
                try
                {
                    // A null proxy forces a direct attempt; the 5000 ms timeout stays on both
                    // services for later calls until something changes it.
                    _proxy.Proxy = null;
                    _proxy.Timeout = 5000;

                    _configProxy.Proxy = null;
                    _configProxy.Timeout = 5000;

                    // && short-circuits, so if the data service fails, the configuration service
                    // is not called.
                    needProxyServer = !(_proxy.Init() && _configProxy.Init());
                }

                catch
                {
                    // Any exception, including a timeout, is taken as meaning a proxy is needed.
                    needProxyServer = true;
                }

                return needProxyServer;
            }
        }

        public ClientConfig ClientConfig
        {
            get { return _clientConfig; }
        }

        public ProcessingInfo ProcessingInfo
        {
            get { return _processingInfo; }
        }

        public List<string> ConnectionsStrings
        {
            // The lock guards only returning the reference; callers change the list without
            // holding it.
            get { lock (this) return _connectionsStrings; }
        }

        /// <summary>
        /// InitializeConnections replaces the dictionary, so a reference taken before Initialize
        /// still points at the earlier empty one.
        /// </summary>
        public Dictionary<int, string> InstallationKeys
        {
            get { lock (this) return _installtionKeys; }
        }

        /// <summary>
        /// Has effect only if set before a successful Initialize; after that the flag stops the
        /// path from being read again.
        /// </summary>
        public string ConnectionStringPath
        {
            get { return _connectionStringPath; }
            set { _connectionStringPath = value; }
        }

        /// <summary>
        /// Same as ConnectionStringPath: set it before Initialize, or it is filled from the config
        /// on first use.
        /// </summary>
        public string ActiveClients
        {
            get { return _activeClients; }
            set { _activeClients = value; }
        }

        public int ErrorLoggerTimeout
        {
            get { return _errorLoggerTimeout; }
        }

        public CompressionLevel CompressionLevel
        {
            get { return _compressionLevel; }
        }

        public CompressionMode CompressionMode
        {
            get { return _compressionMode; }
        }

        public string AssemblyVersion
        {
            get { return _assemblyVersion; }
        }

        public string IpAddress
        {
            get { return _ipAddress; }
        }

        public string ExternallIpAddress
        {
            get { return _externallIpAddress; }
        }

        public int ConnectionCheckingPeriod
        {
            get { return _serverCheckingPeriod; }
        }

        /// <summary>
        /// Returns the live list, so changes made by callers are seen by Initialize and
        /// TestServerConnection.
        /// </summary>
        public List<ProxySettingsValues> InstallationsProxySettings
        {
            get
            {
                return _installationsProxySettings;
            }
        }

        /// <summary>
        /// Values already set through the properties win over the config file.
        /// </summary>
        private void InitializeConnections()
        {
            // An empty value, whether never set or set to "", falls back to the config file.
            if (string.IsNullOrEmpty(_connectionStringPath))
            {
                _connectionStringPath = _clientConfig.ConnectionStringPath;
            }

            if (string.IsNullOrEmpty(_activeClients))
            {
                _activeClients = _clientConfig.ActiveClients;
            }

            var load = new IniLoader(_connectionStringPath);
            // Keys are integers; the loader is disposed right after, then reopened for the
            // connection strings.
            _installtionKeys = load.ReturnAllInstallationValues();
            // The loader is opened a second time for the connection strings.
            load.Dispose();

            load = new IniLoader(_connectionStringPath);

            try
            {
                // Splitting "1, 3" gives "1" and " 3", and int.Parse accepts the surrounding
                // space; "1,,3" yields an empty entry that throws FormatException.
                var splitedClients = new Regex(",");
                // Only the exact text "ALL" selects every client; otherwise the value is a
                // comma-separated list of integers, and a non-number throws and ends the loop.
                if (_activeClients.Equals(AllClients))
                {
                    foreach (KeyValuePair<int, string> kvp in load.ReturnAllConnectionString())
                    {
                        // For a value "abc;def;ghi", IndexOf gives 3, so four characters are
                        // removed and "def;ghi" is stored.
                        var strPass = new StringBuilder(kvp.Value);

                        // Everything up to and including the first ';' is dropped. With no ';',
                        // IndexOf gives -1, so nothing is removed.
                        string conPath =
                            strPass.Remove(0, kvp.Value.IndexOf(';') + 1).ToString();

                        // Strings already present, including any from an earlier failed run, are
                        // kept, and only new ones are added.
                        if (!ConnectionsStrings.Contains(conPath))
                        {
                            ConnectionsStrings.Add(conPath);
                        }
                    }
                }

                else
                {
                    string[] splited = splitedClients.Split(ActiveClients);
                    foreach (string numClient in splited)
                    {
                        // A client number not handled by the loader, or text that is not a number,
                        // throws and skips every client after it.
                        string clientConnString = load.ReturnConnectionString(int.Parse(numClient));
                        var strPass = new StringBuilder(clientConnString);
                        string conPath =
                            strPass.Remove(0, clientConnString.IndexOf(';') + 1).ToString();
                        if (!ConnectionsStrings.Contains(conPath))
                        {
                            ConnectionsStrings.Add(conPath);
                        }
                    }
                }
            }

            catch (Exception exc)
            {
                // Connection strings added before the exception stay in the list and are used by
                // Initialize.
                ExceptionLogger.Instance.AddError(exc, string.Empty);
            }

            finally
            {
                // Disposes the second loader whether or not parsing succeeded; the first was
                // disposed above.
                load.Dispose();
            }
        }

        // ReSharper disable once ClassNamingConvention
        class Nested
        {
            // ReSharper disable once InconsistentNaming
            static internal readonly ConfigurationBuilder instance =
                new ConfigurationBuilder();

            /// <summary>
            /// An explicit static constructor stops the type being marked beforefieldinit, so the
            /// instance is created on first use.
            /// </summary>
            static Nested()
            {
            }
        }
    }
}
