/*
 * Shows the LicenseInformationWindow as a modal dialog owned by the main IDE window, borderless
 * with transparency and a transparent background. WhyProfilerIsDisabledCommand opens the same
 * window in the same way.
 */
using System.ComponentModel.Design;
using System.Windows.Media;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;
using Telerik.JustMock.AddIn;
using Telerik.JustMock.AddIn.Dialogs;

namespace Telerik.JustMock.VS.Async.Commands {
    public class ShowLicenseInformationCommand : JustMockCommand {
        public ShowLicenseInformationCommand(IStateAddIn stateAddIn, DTE2 application, Package package, CommandID commandId)
            : base(stateAddIn, application, package, commandId) {
        }

        protected override void OnExecute() {
            var licenseWindow = new WpfHostWindow<LicenseInformationWindow>(Application.MainWindow.HWnd);
            licenseWindow.WindowStyle = System.Windows.WindowStyle.None;
            licenseWindow.AllowsTransparency = true;
            licenseWindow.Background = Brushes.Transparent;
            licenseWindow.ShowDialog();
        }
    }
}
