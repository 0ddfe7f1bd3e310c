/*
 * Starts the configuration executable from the folder given by InstallPathHelper. The using block
 * only disposes the returned Process handle and does not wait for the process. If the file is
 * missing, the exception goes to the base Execute, which swallows it.
 */
using System.ComponentModel.Design;
using System.Diagnostics;
using System.IO;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;
using Telerik.JustMock.AddIn;
using Telerik.JustMock.VS.Helpers;

namespace Telerik.JustMock.VS.Async.Commands {
    public class ShowIntegrationsDialogCommand : JustMockCommand {
        public ShowIntegrationsDialogCommand(IStateAddIn stateAddIn, DTE2 application, Package package, CommandID commandId)
            : base(stateAddIn, application, package, commandId) {
        }

        protected override void OnExecute() {
            using (Process.Start(Path.Combine(InstallPathHelper.JustMockInstallPath.Value, "Telerik.JustMock.Configuration.exe"))) {
            }
        }
    }
}
