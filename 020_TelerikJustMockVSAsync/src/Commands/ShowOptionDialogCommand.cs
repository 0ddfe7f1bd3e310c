/*
 * Opens the JustMockSettingsPage options page through the owning package, and does nothing when
 * that package is not a JustMockPackage.
 */
using System.ComponentModel.Design;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;
using Telerik.JustMock.AddIn;
using Telerik.JustMock.VS.Async.Settings;

namespace Telerik.JustMock.VS.Async.Commands {
    public class ShowOptionDialogCommand : JustMockCommand {
        public ShowOptionDialogCommand(IStateAddIn stateAddIn, DTE2 application, Package package, CommandID commandId)
            : base(stateAddIn, application, package, commandId) {
        }

        protected override void OnExecute() {
            var jmPackage = Package as JustMockPackage;
            if (jmPackage != null)
            {
                jmPackage.ShowOptionPage(typeof(JustMockSettingsPage));
            }
        }
    }
}
