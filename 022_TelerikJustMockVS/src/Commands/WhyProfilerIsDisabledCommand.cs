/*
 * Menu command shown only when the trial has expired; it opens LicenseInformationWindow in a
 * borderless, transparent modal host.
 */
using System.ComponentModel.Design;
using System.Windows.Media;
using EnvDTE80;
using Telerik.JustMock.AddIn;
using Telerik.JustMock.AddIn.Dialogs;

namespace Telerik.JustMock.VS.Commands
{
    public class WhyProfilerIsDisabledCommand : JustMockCommand
    {
        public WhyProfilerIsDisabledCommand(IStateAddIn stateAddIn, DTE2 application, CommandID commandId)
            : base(stateAddIn, application, commandId)
        {
        }

        /// <summary>
        /// Since the base UpdateCommand never recomputes Visible, this result is read once, when
        /// the command is attached.
        /// </summary>
        public override bool IsVisible()
        {
            if (TrialVersionManager.IsExpired())
            {
                return true;
            }

            return false;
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
