/*
 * Maps the WindowsServiceManagement configuration section to typed properties that the service
 * host, the installer and the controller read. The ConfigurationSection base stores each attribute
 * under its XML name. Two derived properties turn the free-text start mode and account into the
 * enum values the installer needs.
 */
using System;
using System.Configuration;
using System.ServiceProcess;

namespace VelroVik.Framework.WinServiceAdministration.Configuration
{
    public class WinServiceInfo : ConfigurationSection
    {
        #region Constructors (1)

        /// <summary>
        /// The configuration system uses this parameterless constructor to create the section when
        /// it reads the file.
        /// </summary>
        public WinServiceInfo()
        {
        }

        #endregion Constructors



        #region Properties (13)

        /// <summary>
        /// Loading the section without a required attribute raises a configuration error. The four
        /// can-flags are copied onto the service object, and they also decide which control
        /// requests WinServiceController will send.
        /// </summary>
        [ConfigurationProperty("canHandlePowerEvent", IsRequired = true)]
        public bool CanHandlePowerEvent
        {
            get
            {
                return (bool)this["canHandlePowerEvent"];
            }
            set
            {
                this["canHandlePowerEvent"] = value;
            }
        }

        [ConfigurationProperty("canPauseAndContinue", IsRequired = true)]
        public bool CanPauseAndContinue
        {
            get
            {
                return (bool)this["canPauseAndContinue"];
            }
            set
            {
                this["canPauseAndContinue"] = value;
            }
        }

        [ConfigurationProperty("canShutDown", IsRequired = true)]
        public bool CanShutDown
        {
            get
            {
                return (bool)this["canShutDown"];
            }
            set
            {
                this["canShutDown"] = value;
            }
        }

        [ConfigurationProperty("canStop", IsRequired = true)]
        public bool CanStop
        {
            get
            {
                return (bool)this["canStop"];
            }
            set
            {
                this["canStop"] = value;
            }
        }

        [ConfigurationProperty("serviceDescription", IsRequired = true)]
        public string ServiceDescription
        {
            get
            {
                return (string)this["serviceDescription"];
            }
            set
            {
                this["serviceDescription"] = value;
            }
        }

        [ConfigurationProperty("serviceName", IsRequired = true)]
        public string ServiceName
        {
            get
            {
                return (string)this["serviceName"];
            }
            set
            {
                this["serviceName"] = value;
            }
        }

        /// <summary>
        /// The start mode is kept as text; ServiceStartModeValue is the form the installer uses.
        /// </summary>
        [ConfigurationProperty("serviceStartMode", IsRequired = true)]
        public string ServiceStartMode
        {
            get
            {
                return (string)this["serviceStartMode"];
            }
            set
            {
                this["serviceStartMode"] = value;
            }
        }

        public System.ServiceProcess.ServiceStartMode ServiceStartModeValue
        {
            get
            {
                // Matching is case-insensitive through ToLower, and any unrecognised text falls
                // back to Automatic. For example, "Manual" gives Manual, while "Boot", "delayed"
                // or an empty string give Automatic.
                switch (ServiceStartMode.ToLower())
                {
                    case "automatic": return System.ServiceProcess.ServiceStartMode.Automatic;
                    case "disabled": return System.ServiceProcess.ServiceStartMode.Disabled;
                    case "manual": return System.ServiceProcess.ServiceStartMode.Manual;
                    default: return System.ServiceProcess.ServiceStartMode.Automatic;
                }
            }
        }

        [ConfigurationProperty("serviceAccount", IsRequired = true)]
        public string ServiceAccount
        {
            get
            {
                return (string)this["serviceAccount"];
            }
            set
            {
                this["serviceAccount"] = value;
            }
        }

        public System.ServiceProcess.ServiceAccount ServiceAccountValue
        {
            get
            {
                // This follows the same rule as the start mode: "NetworkService" gives
                // NetworkService, and any unrecognised name falls back to LocalSystem.
                switch (ServiceAccount.ToLower())
                {
                    case "localservice": return System.ServiceProcess.ServiceAccount.LocalService;
                    case "localsystem": return System.ServiceProcess.ServiceAccount.LocalSystem;
                    case "networkservice": return System.ServiceProcess.ServiceAccount.NetworkService;
                    case "user": return System.ServiceProcess.ServiceAccount.User;
                    default: return System.ServiceProcess.ServiceAccount.LocalSystem;
                }
            }
        }

        /// <summary>
        /// The section must contain both UserName and UserPassword even though the process
        /// installer only applies them for the User account.
        /// </summary>
        [ConfigurationProperty("userName", IsRequired = true)]
        public string UserName
        {
            get
            {
                return (string)this["userName"];
            }
            set
            {
                this["userName"] = value;
            }
        }

        /// <summary>
        /// The password is handed unchanged to the process installer's Password property.
        /// </summary>
        [ConfigurationProperty("userPassword", IsRequired = true)]
        public string UserPassword
        {
            get
            {
                return (string)this["userPassword"];
            }
            set
            {
                this["userPassword"] = value;
            }
        }

        /// <summary>
        /// This attribute is optional, and when it is absent it reads as an empty string rather
        /// than null.
        /// </summary>
        [ConfigurationProperty("servicesDependOn", IsRequired = false, DefaultValue = "")]
        public string ServicesDependOn
        {
            get
            {
                return (string)this["servicesDependOn"];
            }
            set
            {
                this["servicesDependOn"] = value;
            }
        }

        /// <summary>
        /// The separator defaults to ';' when the attribute is absent. It is read back as a char,
        /// so the attribute holds exactly one character.
        /// </summary>
        [ConfigurationProperty("servicesDependOnSeparator", IsRequired = false, DefaultValue = ';')]
        public char ServicesDependOnSeparator
        {
            get
            {
                return (char)this["servicesDependOnSeparator"];
            }
            set
            {
                this["servicesDependOnSeparator"] = value;
            }
        }

        #endregion Properties
    }
}
