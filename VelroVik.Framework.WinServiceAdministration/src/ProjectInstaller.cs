/*
 * Lets installutil register the service from its configured settings. The constructor copies the
 * name, start mode and account from the loaded section into a process installer and a service
 * installer. After the base installation writes the service entry, the description is added to the
 * service's registry key and the service is started. Before uninstall, the service is stopped.
 * Failures in these extra steps only show a message box or are ignored, so install and uninstall
 * continue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;
using System.Windows.Forms;
using VelroVik.Framework.WinServiceAdministration.Configuration;
using Microsoft.Win32;

namespace VelroVik.Framework.WinServiceAdministration
{
    /// <summary>
    /// This attribute lets installutil find and run this installer in the assembly.
    /// </summary>
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        #region Fields (2)

        private ServiceInstaller serviceInstaller;
        private ServiceProcessInstaller serviceProcessInstaller;

        #endregion Fields

        #region Properties (1)

        private WinServiceInfo WindowsServiceConfig
        {
            get { return WindowsServiceConfiguration.WindowsServiceManagement; }
        }

        #endregion Properties

        #region Constructors (1)

        public ProjectInstaller()
        {
            try
            {
                serviceProcessInstaller = new ServiceProcessInstaller();
                serviceInstaller = new ServiceInstaller();

                // service name/desc
                serviceInstaller.ServiceName = serviceInstaller.DisplayName = WindowsServiceConfig.ServiceName;

                // service startMode
                serviceInstaller.StartType = WindowsServiceConfig.ServiceStartModeValue;

                // service user
                serviceProcessInstaller.Account = WindowsServiceConfig.ServiceAccountValue;                                                
                // The process installer uses these credentials only for the User account.
                serviceProcessInstaller.Username = WindowsServiceConfig.UserName;
                serviceProcessInstaller.Password = WindowsServiceConfig.UserPassword;
                                
                Installers.AddRange(new Installer[] { serviceProcessInstaller, serviceInstaller });                
            }
            catch (Exception exc)
            {
                throw new Exception("Project installer ~ctor error", exc);
            }                            
        }

        #endregion Constructors

        #region Methods (4)

        // Public Methods (1) 

        public override void Install(IDictionary stateSaver)
        {   
            // install library
            base.Install(stateSaver);
            try
            {
                // The description is written after base.Install, which creates this service key. A
                // missing key or a denied write is swallowed, leaving the service without a
                // description.
                using (RegistryKey ckey = Registry.LocalMachine.OpenSubKey(@"System\CurrentControlSet\Services\" + WindowsServiceConfig.ServiceName, true))
                {
                    ckey.SetValue("Description", WindowsServiceConfig.ServiceDescription);
                }
            }
            catch
            { }            
        }  

        // Protected Methods (2) 
        protected override void OnAfterInstall(IDictionary savedState)
        {
            string msg = string.Empty;

            // This runs after every installer has finished, so the service already exists. The
            // reason returned in msg is discarded, and only a generic message is shown.
            if (!WinServiceController.Instance.Command(WinServiceOperation.Start, out msg))
            {
                MessageBox.Show("The service is installed, but the Start operation failed. \r\nPlease do it manually.", WindowsServiceConfig.ServiceName);
            }
            
            base.OnAfterInstall(savedState);
        }

        protected override void OnBeforeUninstall(IDictionary savedState)
        {
            string msg = string.Empty;

            // This tries to stop the service while its entry still exists. A refusal, for example
            // when canStop is false in the configuration, or an error only produces a warning.
            if (!WinServiceController.Instance.Command(WinServiceOperation.Stop, out msg))
            {
                MessageBox.Show("The service cannot be stopped before uninstall. \r\nThe installutil.exe will now continue."
                               , WindowsServiceConfig.ServiceName);
            }

            base.OnBeforeUninstall(savedState);            
        }
        #endregion Methods
    }
}
