/*
 * IsVisible returns true only when the trial has expired. Because JustMockCommand applies
 * visibility only in AttachCommand, the menu item's visibility reflects the trial state at that
 * moment. Running the command opens the same modal LicenseInformationWindow as
 * ShowLicenseInformationCommand, borderless with transparency and a transparent background.
 */
using System.ComponentModel.Design;
using System.Windows.Media;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;
using Telerik.JustMock.AddIn;
using Telerik.JustMock.AddIn.Dialogs;

namespace Telerik.JustMock.VS.Async.Commands {
    public class WhyProfilerIsDisabledCommand : JustMockCommand {
        public WhyProfilerIsDisabledCommand (IStateAddIn stateAddIn, DTE2 application, Package package, CommandID commandId)
            : base(stateAddIn, application, package, commandId) {
        }

        public override bool IsVisible() {
            if (TrialVersionManager.IsExpired()) {
                return true;
            }
            return false;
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
