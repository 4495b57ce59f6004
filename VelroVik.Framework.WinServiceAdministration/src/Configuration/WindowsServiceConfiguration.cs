/*
 * Loads the service's WinServiceInfo section once, in a static constructor, so the first access to
 * WindowsServiceManagement opens the right configuration file. Inside the service process it reads
 * that process's own file. In any other host, such as an installer, it opens the file of the
 * service exe under the installation folder and also resolves assemblies from that folder.
 * ServiceProcessInstallInformation must be configured before this type is first touched.
 */
using System;
using System.Configuration;
using System.IO;
using System.Reflection;

namespace VelroVik.Framework.WinServiceAdministration.Configuration
{
    public class WindowsServiceConfiguration
    {  
        #region Fields (1)

        public static WinServiceInfo WindowsServiceManagement;

        #endregion Fields

        #region Constructors (2)

        static WindowsServiceConfiguration()
        {
            try
            {
                var currentDomain = AppDomain.CurrentDomain;
                // mono-service names the domain after the full path of the exe.
                var currentFriendlyName = Path.GetFileName(currentDomain.FriendlyName);

                // Removing the debugging host suffix makes "MySvc.vshost.exe" compare equal to
                // "MySvc.exe".
                currentFriendlyName = currentFriendlyName.Replace(".vshost", "");

                if (currentFriendlyName.Equals(ServiceProcessInstallInformation.ServiceProcessNameExe, StringComparison.CurrentCultureIgnoreCase))
                {
                    var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                    WindowsServiceManagement = (WinServiceInfo)config.GetSection("WinServicesConfigurationManagement/WindowsServiceManagement");

                    if (ServiceProcessInstallInformation.ConfigurationLoader != null)
                    {
                        ServiceProcessInstallInformation.ConfigurationLoader(config);
                    }
                }
                else
                {
                    // The handler is registered before the file is opened. That way, assemblies
                    // referenced from the other exe's configuration, which may not sit beside the
                    // current host, can still be loaded from the installation folder.
                    currentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

                    var path = Path.Combine(ServiceProcessInstallInformation.InstallationPath, ServiceProcessInstallInformation.ServiceProcessNameExe);
                    var config = ConfigurationManager.OpenExeConfiguration(path);

                    WindowsServiceManagement = (WinServiceInfo)config.GetSection("WinServicesConfigurationManagement/WindowsServiceManagement");

                    if (ServiceProcessInstallInformation.ConfigurationLoader != null)
                    {
                        ServiceProcessInstallInformation.ConfigurationLoader(config);
                    }
                }
            }
            catch (Exception exc)
            {
                // Any failure is wrapped here. Because it escapes a static constructor, the
                // runtime reports it as a TypeInitializationException on this use of the type and
                // on every later one.
                throw new Exception("WindowsService: WindowsServiceConfiguration static ~ctor error", exc);
            }

            // A missing section produces null rather than an exception, so it has to be checked
            // here.
            if (WindowsServiceManagement == null)
            {
                throw new Exception("WindowsService: WindowsServiceConfiguration static ~ctor WinServiceInfo error");
            }
        }        

        #endregion Constructors

        #region Methods (1)

        // Private Methods (1) 

        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            string assemblyName = args.Name.Split(',')[0];
            DirectoryInfo dir = new DirectoryInfo(ServiceProcessInstallInformation.InstallationPath);
            FileInfo[] fis = dir.GetFiles();
            for (int j = 0; j < fis.Length; j++)
            {
                // The whole file name without its extension must match, so "Lib" does not load
                // "Lib.Extra.dll".
                if (Path.GetFileNameWithoutExtension(fis[j].Name) == assemblyName)
                {
                    // The extension test is case-sensitive, so "Lib.DLL" is skipped. Returning
                    // null below lets the load fail in the usual way.
                    if (fis[j].Name.EndsWith(".exe") || fis[j].Name.EndsWith(".dll"))
                    {
                        return Assembly.LoadFrom(Path.Combine(ServiceProcessInstallInformation.InstallationPath, fis[j].Name));
                    }
                }
            }

            return null;
        }

        #endregion Methods
    }
}
