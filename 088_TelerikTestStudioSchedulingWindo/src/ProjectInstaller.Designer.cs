using System.ServiceProcess;

namespace Telerik.TestStudio.Scheduling.WindowsService
{
    partial class ProjectInstaller
    {
        private ServiceProcessInstaller serviceProcessInstaller;
        private ServiceInstaller serviceInstaller;

        /// <summary>
        /// The installers of the service process (it runs as the local system account) and of the service, by the name
        /// the service gives itself (TestStudioSchedulingService), started with the machine.
        /// </summary>
        private void InitializeComponent()
        {
            this.serviceProcessInstaller = new ServiceProcessInstaller();
            this.serviceInstaller = new ServiceInstaller();

            this.serviceProcessInstaller.Account = ServiceAccount.LocalSystem;

            this.serviceInstaller.ServiceName = "TestStudioSchedulingService";
            this.serviceInstaller.StartType = ServiceStartMode.Automatic;

            this.Installers.AddRange(new System.Configuration.Install.Installer[] { this.serviceProcessInstaller, this.serviceInstaller });
        }
    }
}
