/*
 * Shows the AboutWindow as a modal dialog owned by the main IDE window. The host has no system
 * border, allows transparency and has a transparent background, so no window frame or fill is
 * drawn around the hosted content.
 */
using System.ComponentModel.Design;
using System.Windows.Media;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;
using Telerik.JustMock.AddIn;
using Telerik.JustMock.AddIn.Dialogs;

namespace Telerik.JustMock.VS.Async.Commands {
    public class ShowAboutDialogCommand : JustMockCommand {
        public ShowAboutDialogCommand(IStateAddIn stateAddIn, DTE2 application, Package package, CommandID commandId)
            : base(stateAddIn, application, package, commandId) {
        }

        protected override void OnExecute() {
            var aboutWindow = new WpfHostWindow<AboutWindow>(Application.MainWindow.HWnd);
            aboutWindow.WindowStyle = System.Windows.WindowStyle.None;
            aboutWindow.AllowsTransparency = true;
            aboutWindow.Background = Brushes.Transparent;
            aboutWindow.ShowDialog();
        }
    }
}
