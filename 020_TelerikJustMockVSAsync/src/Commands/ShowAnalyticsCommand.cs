/*
 * Launches the start page with the -analytics argument. StartJustMockStartPage waits for that
 * process to exit and then matches the analytics tracker's enabled state to the configuration.
 */
using System.ComponentModel.Design;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;
using Telerik.JustMock.AddIn;

namespace Telerik.JustMock.VS.Async.Commands {
    public class ShowAnalyticsCommand : JustMockCommand {
        public ShowAnalyticsCommand(IStateAddIn stateAddIn, DTE2 application, Package package, CommandID commandId) 
            : base(stateAddIn, application, package, commandId) {
        }

        protected override void OnExecute() {
            VSCommandsService.StartJustMockStartPage("-analytics");
        }

        public virtual bool CanExecute() {
            return true;
        }
    }
}
