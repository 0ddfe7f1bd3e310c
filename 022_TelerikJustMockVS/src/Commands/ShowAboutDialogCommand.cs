/*
 * Shows AboutWindow modally in a WPF host owned by the IDE main window. The host is borderless
 * with a transparent background, so only the hosted view's own content is visible.
 */
using System.ComponentModel.Design;
using System.Windows.Media;
using EnvDTE80;
using Telerik.JustMock.AddIn;
using Telerik.JustMock.AddIn.Dialogs;

namespace Telerik.JustMock.VS.Commands
{
    public class ShowAboutDialogCommand : JustMockCommand
    {
        public ShowAboutDialogCommand(IStateAddIn stateAddIn, DTE2 application, CommandID commandId)
            : base(stateAddIn, application, commandId)
        {
        }

        protected override void OnExecute()
        {
            WpfHostWindow<AboutWindow> host = new WpfHostWindow<AboutWindow>(Application.MainWindow.HWnd);
            host.WindowStyle = System.Windows.WindowStyle.None;
            // In WPF, AllowsTransparency requires WindowStyle.None and must be set before the
            // window is shown, which is why both are set before ShowDialog.
            host.AllowsTransparency = true;
            host.Background = Brushes.Transparent;
            host.ShowDialog();
        }
    }
}
