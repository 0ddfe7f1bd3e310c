using System.ComponentModel;
using System.Configuration.Install;

namespace Telerik.TestStudio.Scheduling.WindowsService
{
    /// <summary>
    /// The installer for the TelerikSchedulingService.
    /// </summary>
    [RunInstaller(true)]
    public partial class ProjectInstaller : Installer
    {
        /// <summary>
        /// Construct the ProjectInstaller using the default ctor.
        /// </summary>
        public ProjectInstaller()
        {
            // InitializeComponent sets up the service and process installers that the install
            // tooling picks up through the RunInstaller attribute.
            InitializeComponent();
        }
    }
}
