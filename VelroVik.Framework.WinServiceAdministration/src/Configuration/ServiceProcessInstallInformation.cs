/*
 * Locates the installed service's files for code that runs outside the service process. A value
 * named by ServiceInstallRootPathKey under HKLM\Software gives a root folder, and the newest
 * version subfolder under it becomes InstallationPath. Both are cached in static fields after the
 * first successful read. The public static fields must therefore be set before that first read,
 * because nothing reads them again afterwards. ConfigurationLoader receives each configuration
 * that WindowsServiceConfiguration opens.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace VelroVik.Framework.WinServiceAdministration.Configuration
{
    public delegate void DelegateConfigurationLoader(System.Configuration.Configuration configuration);

    public class ServiceProcessInstallInformation
    {
        #region Fields (3)

        public static DelegateConfigurationLoader ConfigurationLoader;
        public static string ServiceInstallRootPathKey = "";
        public static string ServiceProcessName = "";
        private static string installationPath = string.Empty;
        private static string rootVersionPath = string.Empty;

        #endregion Fields

        #region Properties (3)

        protected internal static string RootVersionPath
        {
            get
            {
                // An empty field means the value has not been read yet. A failed read leaves it
                // empty, so the registry is tried again on the next access.
                if (rootVersionPath == string.Empty)
                {
                    try
                    {
                        using (var softwareKey = Registry.LocalMachine.OpenSubKey("Software"))
                        {
                            // A missing key or value makes this line throw, and the empty catch
                            // turns that into the exception below.
                            rootVersionPath = softwareKey.GetValue(ServiceInstallRootPathKey).ToString();
                        }
                    }
                    catch { }

                    if (rootVersionPath == null || rootVersionPath == string.Empty)
                    {
                        throw new Exception("WindowsService: The version root folder information cannot be found!");
                    }
                }

                return rootVersionPath;
            }
        }

        protected internal static string InstallationPath
        {
            get
            {
                if (installationPath == string.Empty)
                {
                    installationPath = Path.Combine(RootVersionPath, GetLastVersion());
                }

                return installationPath;
            }
        }

        protected internal static string ServiceProcessNameExe
        {
            get
            {
                return string.Format("{0}.exe", ServiceProcessName);
            }
        }

        #endregion Properties

        #region Methods (1)

        // Private Methods (1) 

        private static string GetLastVersion()
        {
            DirectoryInfo dir = new DirectoryInfo(RootVersionPath);
            DirectoryInfo[] versionDirs = dir.GetDirectories();

            DateTime dt = DateTime.MinValue;
            string lastVer = string.Empty;

            for (int j = 0; j < versionDirs.Length; j++)
            {
                // Only names whose upper and lower case forms are equal qualify, which means names
                // without letters: "2.1.0" qualifies, while "v2" and "backup" do not. Of those,
                // the folder created latest wins. When creation times are equal, the first folder
                // listed is kept because the comparison is strict.
                if (versionDirs[j].Name.ToUpper() == versionDirs[j].Name.ToLower() && versionDirs[j].CreationTimeUtc > dt)
                {
                    dt = versionDirs[j].CreationTimeUtc;
                    lastVer = versionDirs[j].Name;
                }
            }

            if (lastVer == string.Empty)
            {
                throw new Exception("WindowsService: The last version directory could not be found!");
            }

            return lastVer;
        }

        #endregion Methods
    }
}
