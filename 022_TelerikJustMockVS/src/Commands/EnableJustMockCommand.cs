/*
 * Menu command that sets Enabled on the shared IStateAddIn to true. It can run only while the
 * trial has not expired and the state is currently disabled, which mirrors DisableJustMockCommand.
 */
using System.ComponentModel.Design;
using EnvDTE80;
using Telerik.JustMock.AddIn;

namespace Telerik.JustMock.VS.Commands
{
    public class EnableJustMockCommand : JustMockCommand
    {
        public EnableJustMockCommand(IStateAddIn stateAddIn, DTE2 application, CommandID commandId)
            : base(stateAddIn, application, commandId)
        {
            this.stateAddIn = stateAddIn;
        }

        public override string Identifier
        {
            get
            {
                return "EnableJustMockCommand";
            }
        }

        public override bool ShouldTrackExecute
        {
            get
            {
                return true;
            }
        }

        public override bool CanExecute()
        {
            if (TrialVersionManager.IsExpired())
            {
                return false;
            }

            return !this.stateAddIn.Enabled;
        }

        protected override void OnExecute()
        {
            // Because ShouldTrackExecute is true, the base call records the analytics event before
            // the flag is switched on.
            base.OnExecute();
            this.stateAddIn.Enabled = true;
        }
    }
}
