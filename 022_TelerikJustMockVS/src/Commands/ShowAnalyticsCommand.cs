/*
 * Starts the start page with "-analytics". StartJustMockStartPage waits for that process to exit
 * and then brings the tracker's enabled flag in line with the configuration.
 */
using System.ComponentModel.Design;
using EnvDTE80;
using Telerik.JustMock.AddIn;

namespace Telerik.JustMock.VS.Commands
{
    public class ShowAnalyticsCommand : JustMockCommand
    {
        public ShowAnalyticsCommand(IStateAddIn stateAddIn, DTE2 application, CommandID commandId)
            : base(stateAddIn, application, commandId)
        {
        }

        protected override void OnExecute()
        {
            VSCommandsService.StartJustMockStartPage("-analytics");
        }

        public virtual bool CanExecute()
        {
            return true;
        }
    }
}
