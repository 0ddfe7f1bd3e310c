/*
 * Switches the shared IStateAddIn on, and is enabled only while the trial has not expired and the
 * add-in is off.
 */
using System.ComponentModel.Design;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;
using Telerik.JustMock.AddIn;

namespace Telerik.JustMock.VS.Async.Commands {
    public class EnableJustMockCommand : JustMockCommand {
        public EnableJustMockCommand(IStateAddIn stateAddIn, DTE2 application, Package package, CommandID commandId)
            : base(stateAddIn, application, package, commandId) {
            this.stateAddIn = stateAddIn;
        }

        public override string Identifier {
            get { return "EnableJustMockCommand"; }
        }

        public override bool ShouldTrackExecute {
            get { return true; }
        }

        public override bool CanExecute() {
            if (TrialVersionManager.IsExpired()) {
                return false;
            }
            return !stateAddIn.Enabled;
        }

        protected override void OnExecute() {
            // The base runs first, so an analytics event with this Identifier is recorded
            // (ShouldTrackExecute is true) before the state changes.
            base.OnExecute();
            stateAddIn.Enabled = true;
        }
    }
}
