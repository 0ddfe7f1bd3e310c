/*
 * Starts the configuration executable from the install folder and disposes the process handle
 * without waiting. A failure to start is swallowed by the base Execute.
 */
using System.ComponentModel.Design;
using System.Diagnostics;
using EnvDTE80;
using Telerik.JustMock.AddIn;

namespace Telerik.JustMock.VS.Commands
{
    public class ShowOptionDialogCommand : JustMockCommand
    {
        public ShowOptionDialogCommand(IStateAddIn stateAddIn, DTE2 application, CommandID commandId)
            : base(stateAddIn, application, commandId)
        {
        }

        protected override void OnExecute()
        {
            using (Process.Start(System.IO.Path.Combine(JustMockPackageImplementation.JustMockInstallPath.Value, "Telerik.JustMock.Configuration.exe")))
            {
            }
        }
    }
}
