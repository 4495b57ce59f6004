using System;
using System.Collections.Concurrent;
using System.IO;

using System.Configuration;

using VelroVik.Framework.Settings;
using VelroVik.Framework.Common.Helpers;

namespace VelroVik.Framework.Configuration
{
    /// <summary>
    /// Factory returning settings from configuration source
    /// </summary>
    public static class ConfigurationFactory
    {
        #region Public Fields

        //get settings from the configuration file named in app settings, or from the application configuration
        public static ISettings GetSettings(string sectionName)
        {
            // When the FrameworkConfig app setting is missing or empty, settings come from the
            // Framework section of the application's own config instead of a separate file.
            string configFileName = System.Configuration.ConfigurationManager.AppSettings[configFileNameKey];

            if (string.IsNullOrEmpty(configFileName))
            {
                // Read from the exe configuration: on Mono, creating a SOAP client switches the static
                // section lookup to the web configuration, which does not hold this section.
                var cfg = System.Configuration.ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).GetSection(ConfigRootSection);

                // The section must be declared with this class; any other result becomes null here
                // and fails the null check below.
                ConfigurationManager cfgManager = cfg as ConfigurationManager;
                ArgumentValidationHelper.CheckForNullReference(cfgManager, "cfgManager");
                

                return cfgManager.GetSettings(sectionName);

                
            }
            // A relative file name is resolved against the application base directory, not the
            // current working directory.
            return GetSettingsFromFile(Path.Combine(baseDirectory, configFileName), sectionName);
            
        }

        public static ISettings GetSettingsFromFile(string fileName, string sectionName)
        {
            // Keys are lower-cased so paths differing only in case share one reader and one file
            // watcher.
            fileName = fileName.ToLower();
            XmlConfigurationFileReader cfgManager;

            // Double-checked lookup: the lock is taken only when the file has no reader yet, and
            // the second check stops two threads from both adding the same key.
            if (!configFilesList.ContainsKey(fileName))
            {
                lock (syncLock)
                {
                    if (!configFilesList.ContainsKey(fileName))
                    {
                        cfgManager = new XmlConfigurationFileReader(fileName);
                        configFilesList.TryAdd(fileName, cfgManager);
                    }
                    else
                    {
                        cfgManager = configFilesList[fileName];
                    }
                }
            }
            else
            {
                cfgManager = configFilesList[fileName];
            }

            return cfgManager.GetSettings(sectionName);
        }

        #endregion Public Fields

        #region Private Fields

        /// <summary>
        /// One reader per file for the life of the process; entries are never removed. Concurrent, as
        /// it is read outside the lock.
        /// </summary>
        private static ConcurrentDictionary<string, XmlConfigurationFileReader> configFilesList = new ConcurrentDictionary<string, XmlConfigurationFileReader>();

        private static readonly string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;

        private const string configFileNameKey = "FrameworkConfig";

        private static object syncLock = new object();

        public const string ConfigRootSection = "Framework";

        #endregion Private Fields
    }
}
