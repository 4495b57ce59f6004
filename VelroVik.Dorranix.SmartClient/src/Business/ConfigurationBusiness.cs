/*
 * Builds upload packages of carrier configuration graphs for the SmartClient and records which
 * graphs were sent. The constructor loads the installation key and a country ISO lookup once.
 * GetNew queries the graphs, converts each nested part to client form and groups the graphs by
 * virtual installation key. The package methods wrap that result in a BinaryTransactionPackage and
 * store the sent graphs in _processed. Save, called after a package is built, marks exactly those
 * graphs as uploaded.
 */
namespace VelroVik.Dorranix.SmartClient.Business
{
    using System.Linq;
    using NHibernate.Criterion;
    using VelroVik.Framework.Business;
    using ValnoNia.Domain.Dto;
    using System.Collections.Generic;
    using System;
    using ValnoNia.Domain;
    using VelroVik.Dorranix.SmartClient.Processes;
    using System.Runtime.CompilerServices;
    using VelroVik.Dorranix.Ca.TransactionData;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using VelroVik.Dorranix.SmartClient;
    using VelroVik.Dorranix.SmartClient.Business.Processes;
    
    public class ConfigurationBusiness:DataSource
    {
        /// <summary>
        /// Read once in the constructor; ShouldUpload reloads it only when it is null, and the
        /// package methods copy its Key and Value into each package.
        /// </summary>
        private ValnoNia.Domain.Dto.KeyValuePair<string, Guid> _installationKey;

        public const string PrimaryKey = "Id";

        public const string InsKey = "InstallationID";

        public const string ConVer = "MivenixVersion";

        public const string Virtualkey = "VirtualInstallationKey";

        /// <summary>
        /// Caches the result of CheckHasVirtual so the database is asked at most once per instance.
        /// </summary>
        private bool _hasVirtualChecked = false;

        private bool _hasVirtual = false;

        /// <summary>
        /// Filled only in the constructor and never refreshed, so country codes added later stay
        /// unseen until a new instance is made.
        /// </summary>
        private List<DefaultCountryIso> _configItemsIso2;
        /// <summary>
        /// Fallback ISO code for any location, actor, carrier, subcarrier or product that has no
        /// matching entry in _configItemsIso2.
        /// </summary>
        public const string DefaultCountryIso = "NO";

        /// <summary>
        /// Shared between the package methods, which set it, and Save, which reads it; Save must
        /// follow the package call it belongs to.
        /// </summary>
        private List<GenericEntity> _processed = new List<GenericEntity>();

        /// <summary>
        /// Also matches the empty string, but GetNew only tests keys that are not blank. For
        /// example "0042" passes and "12a" fails.
        /// </summary>
        private Regex _regexDigits = new Regex(@"^[0-9]*$");
        
        public ConfigurationBusiness(string connectionString) : base(connectionString)
        {
            // Done before the lookup load so that the package methods always have a key pair to
            // read, even if ShouldUpload is never called.
            _installationKey = GetInstallationKeyTag();

            this.LoadConfigItemCountryIso();
        }

        /// <summary>
        /// Sets each lookup entry's CountryIso to the IsoA2 of the country whose Id equals its
        /// CountryId.
        /// </summary>
        private void LoadConfigItemCountryIso()
        {
            var countries = new List<Country>();
            ProcessManager.ExecuteBusinessFlow(delegate
            {
                var process = new Dorranix.SmartClient.Processes.SettingsProcess();
                this._configItemsIso2 = process.GetCountryIso().ToList();

                var ctryProc = new CountryProcess();
                countries = ctryProc.GetCountries().ToList();
            });

            // Runs after the flow, because _configItemsIso2 is only assigned inside it. Entries
            // with no matching country keep whatever CountryIso they already had.
            foreach (var item in _configItemsIso2)
            {
                if (countries.Any(x => x.Id == item.CountryId))
                    item.CountryIso = countries.First(x => x.Id == item.CountryId).IsoA2;
            }
        }

       

        /// <summary>
        /// With all false only graphs flagged DoUpload are returned; with all true every graph that
        /// has an actor is returned. The result is either flat CarrierConfigurationGraph entries or
        /// VirtualConfigurationGraph groups, never both.
        /// </summary>
        public List<GenericEntity> GetNew(bool all =false)
        {
            IList<CarrierConfigurationGraph> items = new List<CarrierConfigurationGraph>();
            List<GenericEntity> configs=new List<GenericEntity>();
            // Its bool result is ignored; the call only has to run before the query so the graphs
            // read below reflect the updated tree.
            UpdateConfigTreeOnActors();


            ProcessManager.ExecuteBusinessFlow(delegate
                                                   {
                                                       var criterionCollection =
                                                           new List<ICriterion>
                                                               {
                                                                   Expression.IsNotNull("Actor")
                                                                   
                                                               };
                                                       if (!all)

                                                           criterionCollection.Add(Expression.Eq("DoUpload", true));

                                                       items = Process.GetObjectList<CarrierConfigurationGraph>(criterionCollection, PrimaryKey);
                                                   });

            
            
            if (items == null||items.Count==0)
            {
                return new List<GenericEntity>();
            }

            // Time zones are fetched once for all distinct actor ids instead of once per graph.
            var actors = items.Select(x => x.Actor.Id).Distinct().ToList();

            List<ActorTimeZone> timeZones = new List<ActorTimeZone>();

            // get time zone data
            ProcessManager.ExecuteBusinessFlow(delegate
            {
                var proc = new TimeZoneDetectorProcess();
                timeZones = proc.GetByActors(actors);
            });


            
            foreach (var item in items)
            {
                // A client id of 0 marks a part not yet converted. Conversion moves the server Id
                // into the client id, sets Id to 0 and empties the child collection, so a part
                // instance shared by several graphs is converted only once.
                if (item.Location != null && item.Location.LocationClientId == 0)
                {
                    // LOCATION
                    item.Location.CountryIso =
                        _configItemsIso2.Any(x => x.LocationId == item.Location.Id)
                            ? _configItemsIso2.FirstOrDefault(x => x.LocationId == item.Location.Id).CountryIso
                            : DefaultCountryIso;

                    item.Location.LocationClientId = item.Location.Id;
                    item.Location.Id = 0;
                    item.Location.Actors = new System.Collections.ArrayList();
                }

                // Example: actor Id 42 with ActorClientId 0 and no lookup entry for actor 42 gets
                // CountryIso "NO", ActorClientId 42 and Id 0, then takes the TimeZoneId of the
                // time zone row whose ActorClientId is 42, if there is one.
                if (item.Actor != null && item.Actor.ActorClientId == 0)
                {
                    // ACTOR
                    item.Actor.CountryIso =
                        _configItemsIso2.Any(x => x.ActorId == item.Actor.Id)
                            ? _configItemsIso2.FirstOrDefault(x => x.ActorId == item.Actor.Id).CountryIso
                            : DefaultCountryIso;

                    item.Actor.ActorClientId = item.Actor.Id;
                    item.Actor.Shipments = new System.Collections.ArrayList();
                    item.Actor.Id = 0;

                    // This must come after the client id is set, because the time zone rows are
                    // matched on ActorClientId, and by then Id is already 0.
                    if (timeZones.Any(x => x.ActorClientId == item.Actor.ActorClientId))
                    {
                        item.Actor.TimeZoneId = timeZones.FirstOrDefault(x=>x.ActorClientId==item.Actor.ActorClientId).TimeZoneId;
                    }
                }

                if (item.Carrier != null && item.Carrier.ClientId == 0)
                {
                    // CARRIER
                    item.Carrier.CountryIso =
                        _configItemsIso2.Any(x => x.CarrierId == item.Carrier.Id)
                            ? _configItemsIso2.FirstOrDefault(x => x.CarrierId == item.Carrier.Id).CountryIso
                            : DefaultCountryIso;

                    item.Carrier.ClientId = item.Carrier.Id;
                    item.Carrier.Id = 0;
                    item.Carrier.Subcarriers = new System.Collections.ArrayList();
                }

                if (item.Subcarrier != null && item.Subcarrier.ClientId == 0)
                {
                    // SUBCARRIER
                    item.Subcarrier.CountryIso =
                        _configItemsIso2.Any(x => x.SubcarrierId == item.Subcarrier.Id)
                            ? _configItemsIso2.FirstOrDefault(x => x.SubcarrierId == item.Subcarrier.Id).CountryIso
                            : DefaultCountryIso;

                    item.Subcarrier.ClientId = item.Subcarrier.Id;
                    item.Subcarrier.Id = 0;
                    item.Subcarrier.Products = new System.Collections.ArrayList();
                }

                if (item.Product != null && item.Product.ClientId == 0)
                {
                    // PRODUCT
                    item.Product.CountryIso =
                        _configItemsIso2.Any(x => x.ProductId == item.Product.Id)
                            ? _configItemsIso2.FirstOrDefault(x => x.ProductId == item.Product.Id).CountryIso
                            : DefaultCountryIso;

                    item.Product.ClientId = item.Product.Id;
                    item.Product.Shipments = new System.Collections.ArrayList();
                    item.Product.Id = 0;
                }
            }


            List<VirtualConfigurationGraph> virtualGraph=new List<VirtualConfigurationGraph>();

            // A null virtual key and an empty one fall into the same group, keyed by the empty
            // string.
            items.Where(x=>x.Actor!=null).GroupBy(x => string.IsNullOrEmpty(x.Actor.VirtualInstallationKey) ? string.Empty : x.Actor.VirtualInstallationKey).ToList().ForEach(x=>
                {
                    var graph = new VirtualConfigurationGraph { VirtualInstallationKey = x.Key, VirtualGraphs = x.ToList() };
                
                    
                
                    virtualGraph.Add(graph);
                });

            // A key of only spaces passes this test but fails the filter below, so the result can
            // be empty here.
            if (virtualGraph.Any(x => !string.IsNullOrEmpty(x.VirtualInstallationKey)))
            {
                
                // When any virtual key exists, only groups whose key is all digits are returned,
                // and graphs without a key are dropped. For example, keys "", "123" and "A1" yield
                // only the "123" group.
                configs.AddRange(virtualGraph.Where(x=>!string.IsNullOrWhiteSpace(x.VirtualInstallationKey)&&_regexDigits.Match(x.VirtualInstallationKey).Success).Cast<GenericEntity>().ToList());
                
                return configs;
            }

            // Every key is empty at this point, so the graphs form one group, whose members are
            // returned as a flat list.
            configs.AddRange(virtualGraph[0].VirtualGraphs.Cast<GenericEntity>().ToList());

            
            return configs;
        }

        /// <summary>
        /// Returns the Value of the first Installation row whose Key is "InstallationID", or an
        /// empty string when there is none.
        /// </summary>
        public string GetInstallationKey()
        {
            string installationKey = string.Empty;

            ProcessManager.ExecuteBusinessFlow(delegate
                                                   {
                                                       IList<Installation> items =
                                                           Process.GetObjectList<Installation>(
                                                               new List<ICriterion>
                                                                   {
                                                                       Expression.Eq("Key",
                                                                                     InsKey)
                                                                   }
                                                               ,
                                                               PrimaryKey);
                                                       if (items != null && items.Count > 0)
                                                       {
                                                           installationKey = items[0].Value;
                                                       }
                                                   });

            return installationKey;
        }

        /// <summary>
        /// Reads the same row as GetInstallationKey but returns its Value and Tag as a pair. When
        /// no row exists, the pair is returned as it was constructed.
        /// </summary>
        public ValnoNia.Domain.Dto.KeyValuePair<string,Guid> GetInstallationKeyTag()
        {
            var keyValue=new ValnoNia.Domain.Dto.KeyValuePair<string, Guid>();

            ProcessManager.ExecuteBusinessFlow(delegate
            {
                IList<Installation> items =
                    Process.GetObjectList<Installation>(
                        new List<ICriterion>
                                                                   {
                                                                       Expression.Eq("Key",
                                                                                     InsKey)
                                                                   }
                        ,
                        PrimaryKey);
                if (items != null && items.Count > 0)
                {
                    keyValue.Key = items[0].Value;
                    keyValue.Value = items[0].Tag;
                }
            });

            return keyValue;
        }

        /// <summary>
        /// Any exception from the lookup is swallowed, so a failure gives an empty string, as a
        /// missing row does.
        /// </summary>
        public string GetMivenixVersion()
        {
            string mivenixVersion = string.Empty;

            try
            {
                ProcessManager.ExecuteBusinessFlow(delegate
                {
                    IList<Installation> items =
                        Process.GetObjectList<Installation>(
                            new List<ICriterion>
                                                                   {
                                                                       Expression.Eq("Key",
                                                                                     ConVer)
                                                                   }
                            ,
                            PrimaryKey);
                    if (items != null && items.Count > 0)
                    {
                        mivenixVersion = items[0].Value;
                    }
                });
            }
            catch
            {
            }

            return mivenixVersion;
        }

        /// <summary>
        /// The checked flag is set only after the flow returns, and later calls return the cached
        /// value without a query.
        /// </summary>
        private bool CheckHasVirtual()
        {
            if (!this._hasVirtualChecked)
            {
                ProcessManager.ExecuteBusinessFlow(delegate
                {
                    ConfigurationProcess proc = new ConfigurationProcess();


                    this._hasVirtual = proc.CheckIsVirtual();
                });

                this._hasVirtualChecked = true;

                return this._hasVirtual;
            }

            return this._hasVirtual;
        }

        
        private bool UpdateConfigTreeOnActors()
        {
            bool isUpdated = false;
            ProcessManager.ExecuteBusinessFlow(delegate
            {
                ConfigurationProcess proc = new ConfigurationProcess();

                isUpdated = proc.UpdateConfig();
            });

            
            return isUpdated;
        }

        /// <summary>
        /// The installation key must be available before the configuration process is asked whether
        /// anything is pending. If it is still null after one reload, the answer is false.
        /// </summary>
        public bool ShouldUpload()
        {
            if (_installationKey == null)
            {
                _installationKey = GetInstallationKeyTag();
            }

            if (_installationKey == null)
            {
                return false;
            }
             
 

            bool hasConfigs = false;

            ProcessManager.ExecuteBusinessFlow(delegate
            {
                ConfigurationProcess proc = new ConfigurationProcess();

                hasConfigs = proc.IsSomethingToUpload();
            });

            

            return hasConfigs;
        }

       

        /// <summary>
        /// Synchronized locks on this instance, so package building and Save do not interleave over
        /// _processed.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public BinaryTransactionPackage GetNewConfigurationPackage(bool all = false)
        {
            List<GenericEntity> data = GetNew(all);
            if (data==null||data.Count == 0)
            {
                // Callers get null, not an empty package, when nothing is waiting to be uploaded.
                return null;
            }

            // The type of the first entry decides how the records to mark are collected. Plain
            // graphs replace the list, and so do the inner graphs of virtual groups.
            if (data.FirstOrDefault().GetType() == typeof(CarrierConfigurationGraph))
            {
                // If the first entry is of neither type, _processed keeps the value from the
                // previous call.
                _processed = data;
            }
            else if (data.FirstOrDefault().GetType() == typeof(VirtualConfigurationGraph))
            {
                _processed = data.Cast<VirtualConfigurationGraph>().SelectMany(x => x.VirtualGraphs.Cast<GenericEntity>()).ToList();
            }

            // The package holds the list as GetNew returned it, groups included, while _processed
            // holds the flattened graphs.
            byte[] zippedData = PreprocessingUtils.GetZippedBinaryDetailTransaction( data);

            BinaryTransactionPackage package;
            package = new BinaryTransactionPackage();
            package.CompressionLevel =ConfigurationBuilder.Instance.CompressionLevel;
            package.CompressionMode = ConfigurationBuilder.Instance.CompressionMode;
            var pack = new PackageIdentification();
            pack.HasAllConfigs = all;
            pack.InstallationKey = _installationKey.Key;
            pack.InstallationTag = _installationKey.Value;
            // Local time is used for the sending date.
            pack.SendingDate = DateTime.Now;
            pack.TransactionType = PackageType.VCFG;
            // Read on each use, so building a package also triggers a version query.
            pack.SmartClientVersion = GetFullVersion;

            

            package.PackageIdentification = pack;
            package.Detail = zippedData;

            return package;
        }

        /// <summary>
        /// Unlike GetNewConfigurationPackage, this returns a package even when no group matches,
        /// and HasAllConfigs is always false.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public BinaryTransactionPackage GePartialConfigurationPackage(List<string> installations)
        {
            List<GenericEntity> data = new List<GenericEntity>();

            // The cast requires GetNew(true) to return virtual groups; plain
            // CarrierConfigurationGraph entries would make the cast throw InvalidCastException
            // when enumerated. Only groups whose key appears in installations are kept.
            data.AddRange(GetNew(true).Cast<VirtualConfigurationGraph>().ToList().Where(x => installations.Contains(x.VirtualInstallationKey)).Cast<GenericEntity>().ToList());

            // Save later marks the graphs inside these groups as uploaded.
            _processed = data.Cast<VirtualConfigurationGraph>().SelectMany(x => x.VirtualGraphs.Cast<GenericEntity>()).ToList();

            byte[] zippedData = PreprocessingUtils.GetZippedBinaryDetailTransaction(data);

            BinaryTransactionPackage package;
            package = new BinaryTransactionPackage();
            package.CompressionLevel = ConfigurationBuilder.Instance.CompressionLevel;
            package.CompressionMode = ConfigurationBuilder.Instance.CompressionMode;
            var pack = new PackageIdentification();
            pack.HasAllConfigs = false;
            pack.InstallationKey = _installationKey.Key;
            pack.InstallationTag = _installationKey.Value;
            pack.SendingDate = DateTime.Now;
            pack.TransactionType = PackageType.VCFG;
            pack.SmartClientVersion = GetFullVersion;



            package.PackageIdentification = pack;
            package.Detail = zippedData;

            return package;
        }

        /// <summary>
        /// Passes all as true, so the package lists every graph with an actor and sets
        /// HasAllConfigs to true.
        /// </summary>
        public BinaryTransactionPackage GetAllConfigurationPackage()
        {
            return GetNewConfigurationPackage(true);
        }

        /// <summary>
        /// Builds one return record per graph in _processed, stamping both dates with the current
        /// local time, and passes them to UpdateUploaded. It reports true whatever the update does.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool Save()
        {
            List<ShipmentSmcReturn> insIds = new List<ShipmentSmcReturn>();

            foreach (var entity in _processed)
            {
                // The Id is the graph's own Id, which GetNew leaves unchanged; only the Ids of the
                // nested parts are reset to 0.
                insIds.Add(new ShipmentSmcReturn() { Id = entity.Id, DateModified = DateTime.Now,MaxStatusDate = DateTime.Now });
            }

            ProcessManager.ExecuteBusinessFlow(delegate 
                {
                    var proc = new ProcessAfterUpdate();

                    proc.UpdateUploaded(insIds, true, false);
                });

      

            return true;
        }

        /// <summary>
        /// Each read queries the database through ShouldUpload, so cache the value if it is read in
        /// a loop.
        /// </summary>
        public bool IsUpdated
        {
            get
            {
                return !ShouldUpload();
            }
        }

        /// <summary>
        /// Reads through CheckHasVirtual, so only the first read queries the database.
        /// </summary>
        public bool HasVirtual
        {
            get
            {
                return CheckHasVirtual();
            }
        }
        public string GetFullVersion
        {
            get
            {
                string version = string.Empty;

                try
                {
                    version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                }
                catch
                {
                }
                
                return version + "_" + GetMivenixVersion();
            }
        }
    }
}
