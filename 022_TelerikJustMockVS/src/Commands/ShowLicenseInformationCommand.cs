/*
 * Shows LicenseInformationWindow modally in a borderless, transparent WPF host owned by the IDE
 * main window. WhyProfilerIsDisabledCommand shows the same window in the same way.
 */
using System.ComponentModel.Design;
using System.Windows.Media;
using EnvDTE80;
using Telerik.JustMock.AddIn;
using Telerik.JustMock.AddIn.Dialogs;

namespace Telerik.JustMock.VS.Commands
{
    public class ShowLicenseInformationCommand : JustMockCommand
    {
        public ShowLicenseInformationCommand(IStateAddIn stateAddIn, DTE2 application, CommandID commandId)
            : base(stateAddIn, application, commandId)
        {
        }

        protected override void OnExecute()
        {
            WpfHostWindow<LicenseInformationWindow> host = new WpfHostWindow<LicenseInformationWindow>(Application.MainWindow.HWnd);
            host.WindowStyle = System.Windows.WindowStyle.None;
            host.AllowsTransparency = true;
            host.Background = Brushes.Transparent;
            host.ShowDialog();
        }
    }
}
