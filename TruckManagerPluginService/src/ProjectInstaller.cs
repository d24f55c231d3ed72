using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace TruckManagerPluginService
{
    /// <summary>
    /// What --install / --uninstall (ManagedInstallerClass) register: the service, started
    /// automatically, as LocalSystem.
    /// </summary>
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            Installers.Add(new ServiceProcessInstaller { Account = ServiceAccount.LocalSystem });
            Installers.Add(new ServiceInstaller
            {
                ServiceName = PluginService.PluginServiceName,
                DisplayName = "Truck Manager Plugin Service",
                StartType = ServiceStartMode.Automatic
            });
        }
    }
}
