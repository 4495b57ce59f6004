/*
 * Caches one XML configuration file and the settings objects read from it, and drops both when the
 * file system reports a change. GetSettings returns a cached section if there is one. Otherwise,
 * under the lock, it loads the document on first need, passes its Framework element to
 * ConfigurationManager and stores the result by section name. OnFileChanged clears both caches and
 * raises SettingsChanged, so the next GetSettings reloads the file.
 */
using VelroVik.Framework.Settings;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Xml;
using VelroVik.Framework.Common;
using VelroVik.Framework.Common.Helpers;

namespace VelroVik.Framework.Configuration
{
    public class XmlConfigurationFileReader
    {

        #region Private Fields
       
        private string configFileName;
        private FileSystemWatcher fsWatcher;
        private XmlDocument cachedDocument;
        private ConcurrentDictionary<string, ISettings> cachedSettingsList;
        private object syncLock = new object();
        #endregion Private Fields
        
        #region Constructors

        public XmlConfigurationFileReader(string fileNameWithPath)
        {
            this.cachedSettingsList = new ConcurrentDictionary<string, ISettings>();
            this.configFileName = fileNameWithPath;
            // The watcher covers the file's whole directory with a *.config filter, so a change to
            // any matching file there clears the caches, not only a change to this one; deletions
            // raise nothing.
            this.fsWatcher = new FileSystemWatcher();
            this.fsWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite | NotifyFilters.CreationTime;
            
            this.fsWatcher.Path = Path.GetDirectoryName(fileNameWithPath);
            
            this.fsWatcher.Filter = "*.config";
            
            this.fsWatcher.Changed += new FileSystemEventHandler(OnFileChanged);
            this.fsWatcher.Created += new FileSystemEventHandler(OnFileChanged);
            this.fsWatcher.Renamed += new RenamedEventHandler(OnFileChanged);
            this.fsWatcher.EnableRaisingEvents = true;


        }

        #endregion Constructors
        
        #region Private Properties
        
        private XmlDocument CachedDocument
        {
            get
            {
                if (cachedDocument == null)
                {
                    lock (syncLock)
                    {
                        // Checked again under the lock, since another thread may have loaded the
                        // document while this one waited.
                        if (cachedDocument != null)
                            return cachedDocument;

                        // Settings read from an earlier document are dropped before a new one is
                        // loaded.
                        cachedSettingsList.Clear();
                        XmlDocument document = new XmlDocument();
                        // With no resolver, external DTDs or entities that the file refers to are
                        // not fetched.
                        document.XmlResolver = null;

                        try
                        {
                            

                            document.Load(configFileName);
                        }
                        catch (Exception e)
                        {
                            // Any load failure, such as a missing file or malformed XML, is
                            // rethrown with the original as inner exception; cachedDocument stays
                            // null, so the next call tries again.
                            throw new Exception("Configuration file is not available", e);
                        }

                        cachedDocument = document;
                    }

                }
                return cachedDocument;
            }
        }

        #endregion Private Properties

        #region Public Methods

        public event EventHandler SettingsChanged;
        private void OnFileChanged(object sender, FileSystemEventArgs e)
        {
            // Cleared under syncLock, so a section is never read from a document being dropped.
            lock (syncLock)
            {
                cachedSettingsList.Clear();
                cachedDocument = null;
            }
            if (SettingsChanged != null)
                SettingsChanged(this, EventArgs.Empty);
        }

        public ISettings GetSettings(string sectionName)
        {
            
            ISettings returnedSettings = null;
            if (!cachedSettingsList.TryGetValue(sectionName, out returnedSettings))
            {
                lock (syncLock)
                {
                    if (!cachedSettingsList.ContainsKey(sectionName))
                    {
                        // CachedDocument takes syncLock again inside this lock, and Monitor locks
                        // are reentrant on one thread, so this does not deadlock. A file without a
                        // Framework root passes null here, and ConfigurationManager then throws.
                        ConfigurationManager cfgManager = new ConfigurationManager(this.CachedDocument.SelectSingleNode(ConfigurationFactory.ConfigRootSection));
                        returnedSettings = cfgManager.GetSettings(sectionName);
                        // Reached only when GetSettings returned, so a failing section is never
                        // cached and is tried again on each call.
                        cachedSettingsList.TryAdd(sectionName, returnedSettings);
                    }
                    else
                    {
                        returnedSettings = cachedSettingsList[sectionName];
                    }
                }
            }

            return returnedSettings;
        }


       

        #endregion Public Methods
    }
}
