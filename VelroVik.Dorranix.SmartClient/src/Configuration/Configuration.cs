/*
 * Maps the client's configuration section onto typed properties using System.Configuration.
 * ClientConfigSection is the root and exposes two child elements: ClientConfig, which holds the
 * sending, timeout, URL, compression and status settings, and the optional Processing element,
 * which wraps the ProcessingPool thread settings. Every property reads and writes the base indexer
 * under the same name given in its ConfigurationProperty attribute, so the two names must stay
 * identical. The section and ClientConfig both override IsReadOnly, which lets the setters change
 * loaded values. GetStatuses turns the comma-separated trigger list into integers.
 */
namespace VelroVik.Dorranix.SmartClient.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Configuration;
    using VelroVik.Framework.SmartThreadPool.Configuration;

    /// <summary>
    /// Root config section; IsReadOnly returning false lets the loaded section be changed at run
    /// time.
    /// </summary>
    public class ClientConfigSection : ConfigurationSection
    {
        /// <summary>
        /// The configuration system builds the section through this public parameterless
        /// constructor when it loads the section.
        /// </summary>
        public ClientConfigSection()
        {
        }

        /// <summary>
        /// ClientConfig is the default collection, so its settings are read from this section's
        /// element.
        /// </summary>
        [global::System.Configuration.ConfigurationPropertyAttribute("ClientConfig", IsDefaultCollection = true)]
        public ClientConfig Config
        {
            get
            {
                // The indexer key must match the name in the attribute above, because a name that
                // is not declared as a property is rejected on lookup.
                return ((ClientConfig)(this["ClientConfig"]));
            }
        }

        /// <summary>
        /// This element is optional and has no setter, so callers can change only the
        /// ProcessingPool inside it, not the element as a whole.
        /// </summary>
        [global::System.Configuration.ConfigurationPropertyAttribute("Processing", IsRequired = false)]
        public ProcessingInfo Processing
        {
            get
            {
                return ((ProcessingInfo)(this["Processing"]));
            }
        }

        public override bool IsReadOnly()
        {
            return false;
        }
    }

    public class ProcessingInfo : ConfigurationElement
    {
        [global::System.Configuration.ConfigurationPropertyAttribute("ProcessingPool", IsRequired = true)]
        public ThreadManagerInfo ProcessingPool
        {
            get
            {
                // The value comes back as a ThreadManagerInfo element, and its thread limits are
                // read from there.
                return ((ThreadManagerInfo)(this["ProcessingPool"]));
            }
            set
            {
                this["ProcessingPool"] = value;
            }
        }
    }

    public class ClientConfig : ConfigurationElement
    {
        /// <summary>
        /// IsRequired properties make loading the section fail when they are absent.
        /// </summary>
        [global::System.Configuration.ConfigurationPropertyAttribute("MaxBatchSize", IsRequired = true)]
        public int MaxBatchSize
        {
            get
            {
                // The attribute text is converted to int when the section loads, so a non-numeric
                // value fails at load time, not here.
                return ((int)(this["MaxBatchSize"]));
            }
            set
            {
                this["MaxBatchSize"] = value;
            }
        }

        [global::System.Configuration.ConfigurationPropertyAttribute("SendingTimeout", IsRequired = true)]
        public int SendingTimeout
        {
            // SenderThreadPool multiplies this by 1000, so the unit is seconds. The same value
            // sets its pause between cycles and how long its Start blocks.
            get
            {
                return ((int)(this["SendingTimeout"]));
            }
            set
            {
                this["SendingTimeout"] = value;
            }
        }

        [global::System.Configuration.ConfigurationPropertyAttribute("ResetTimeout", IsRequired = true)]
        public int ResetTimeout
        {
            get
            {
                // Like the other timeouts, this is an int with no range check here, so zero or
                // negative values load without error.
                return ((int)(this["ResetTimeout"]));
            }
            set
            {
                this["ResetTimeout"] = value;
            }
        }

        [global::System.Configuration.ConfigurationPropertyAttribute("ErrorLoggerTimeout", IsRequired = true)]
        public int ErrorLoggerTimeout
        {
            get
            {
                // SenderThreadPool waits this many seconds between error flushes; for example, 5
                // gives a 5000 ms sleep.
                return ((int)(this["ErrorLoggerTimeout"]));
            }
            set
            {
                this["ErrorLoggerTimeout"] = value;
            }
        }

        [global::System.Configuration.ConfigurationPropertyAttribute("UrlServerData", IsRequired = true)]
        public string UrlServerData
        {
            get
            {
                // The URLs are stored as plain strings, and nothing here checks their format.
                return ((string)(this["UrlServerData"]));
            }
            set
            {
                this["UrlServerData"] = value;
            }
        }

        [global::System.Configuration.ConfigurationPropertyAttribute("UrlConfiguration", IsRequired = true)]
        public string UrlConfiguration
        {
            get
            {
                return ((string)(this["UrlConfiguration"]));
            }
            set
            {
                this["UrlConfiguration"] = value;
            }
        }

        [global::System.Configuration.ConfigurationPropertyAttribute("CompressionMode", IsRequired = true)]
        public string CompressionMode
        {
            get
            {
                // Compression mode and level are free text, so any value loads and must be
                // interpreted by whatever reads them.
                return ((string)(this["CompressionMode"]));
            }
            set
            {
                this["CompressionMode"] = value;
            }
        }

        [global::System.Configuration.ConfigurationPropertyAttribute("CompressionLevel", IsRequired = true)]
        public string CompressionLevel
        {
            get
            {
                return ((string)(this["CompressionLevel"]));
            }
            set
            {
                this["CompressionLevel"] = value;
            }
        }

        /// <summary>
        /// Optional int with no default, so it reads 0 when the attribute is missing.
        /// </summary>
        [global::System.Configuration.ConfigurationPropertyAttribute("StatusId", IsRequired = false)]
        public int StatusId
        {
            get
            {
                // Because this has no default, the configuration system supplies the int default
                // when the attribute is absent.
                return ((int)(this["StatusId"]));
            }
            set
            {
                this["StatusId"] = value;
            }
        }

        [global::System.Configuration.ConfigurationPropertyAttribute("ActiveClients", IsRequired = false)]
        public string ActiveClients
        {
            get
            {
                // ActiveClients is kept as a single string, and nothing here splits or parses it.
                return ((string)(this["ActiveClients"]));
            }
            set
            {
                this["ActiveClients"] = value;
            }
        }

        [global::System.Configuration.ConfigurationPropertyAttribute("ConnectionStringPath", IsRequired = false)]
        public string ConnectionStringPath
        {
            get
            {
                // This is optional and holds only a path string; it is not resolved or checked
                // here.
                return ((string)(this["ConnectionStringPath"]));
            }
            set
            {
                this["ConnectionStringPath"] = value;
            }
        }

        /// <summary>
        /// Used as the batch size per sender kind in SenderThreadPool; with no default set, an
        /// absent attribute gives 0, and then no sender is ever dequeued.
        /// </summary>
        [global::System.Configuration.ConfigurationPropertyAttribute("NumberOfSimultanClients", IsRequired = false)]
        public int NumberOfSimultanClients
        {
            get
            {
                return ((int)(this["NumberOfSimultanClients"]));
            }
            set
            {
                this["NumberOfSimultanClients"] = value;
            }
        }

        /// <summary>
        /// Defaults to 15 when the attribute is missing.
        /// </summary>
        [global::System.Configuration.ConfigurationPropertyAttribute("ConnectionCheckingPeriod", DefaultValue = 15, IsRequired = false)]
        public int ConnectionCheckingPeriod
        {
            get
            {
                // The unit is not fixed here, and the value is passed on as a plain int.
                return ((int)(this["ConnectionCheckingPeriod"]));
            }
            set
            {
                this["ConnectionCheckingPeriod"] = value;
            }
        }

        [global::System.Configuration.ConfigurationPropertyAttribute("IndexName", IsRequired = true)]
        public string IndexName
        {
            get
            {
                // IndexName is required, so the section fails to load without it.
                return ((string)(this["IndexName"]));
            }
            set
            {
                this["IndexName"] = value;
            }
        }

        /// <summary>
        /// Parsed from a comma-separated attribute, for example "3,7" becomes two entries.
        /// </summary>
        [global::System.Configuration.ConfigurationPropertyAttribute("UpdateShipmentTriggerByStatus", IsRequired = false)]
        [TypeConverterAttribute(typeof(CommaDelimitedStringCollectionConverter))]
        public CommaDelimitedStringCollection UpdateShipmentTriggerByStatus
        {
            get
            {
                // The converter named above splits the attribute text into this collection when
                // the section loads, and the setter stores the collection as given.
                return ((CommaDelimitedStringCollection)(this["UpdateShipmentTriggerByStatus"]));
            }
            set
            {
                this["UpdateShipmentTriggerByStatus"] = value;
            }
        }
        /// <summary>
        /// Converts each entry with Convert.ToInt32, so the list keeps the order of the attribute;
        /// a non-numeric entry throws FormatException.
        /// </summary>
        public List<Int32> GetStatuses
        {
            get
            {
                List<int> result = new System.Collections.Generic.List<int>();
                // A missing collection yields an empty list instead of throwing, so callers can
                // iterate the result without checking it.
                if (UpdateShipmentTriggerByStatus == null)
                {
                    return result;
                }
                // StringEnumerator walks the entries in their stored order, which is the order
                // they appear in the attribute.
                System.Collections.Specialized.StringEnumerator enumerator = UpdateShipmentTriggerByStatus.GetEnumerator();
                while(enumerator.MoveNext())
                {
                    string item = enumerator.Current;
                    // Besides the FormatException for non-numeric text, a number outside the Int32
                    // range throws OverflowException.
                    result.Add(Convert.ToInt32(item));
                    
                }
                // A new list is built on each read, so changing it has no effect on the
                // configuration.
                return result;
            }
        }
        public override bool IsReadOnly()
        {
            // A locked element throws when a setter writes to it, and returning false here is what
            // lets ClientConfig's setters run after the section loads.
            return false;
        }

        /// <summary>
        /// Always reporting modified means a save writes this element back every time.
        /// </summary>
        protected override bool IsModified()
        {
            return true;
        }
    }
}
