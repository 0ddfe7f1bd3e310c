/*
 * Switches the shared IStateAddIn off. It is enabled only while the trial has not expired and the
 * add-in is on, so after a refresh it and EnableJustMockCommand are never enabled together.
 */
using System.ComponentModel.Design;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;
using Telerik.JustMock.AddIn;

namespace Telerik.JustMock.VS.Async.Commands {
    public class DisableJustMockCommand : JustMockCommand {
        public DisableJustMockCommand(IStateAddIn stateAddIn, DTE2 application, Package package, CommandID commandId)
            : base(stateAddIn, application, package, commandId) {
            this.stateAddIn = stateAddIn;
        }

        /// <summary>
        /// This text is the id used for this command's analytics events.
        /// </summary>
        public override string Identifier {
            get { return "DisableJustMockCommand"; }
        }

        public override bool ShouldTrackExecute {
            get { return true; }
        }

        public override bool CanExecute() {
            if (TrialVersionManager.IsExpired()) {
                return false;
            }
            return stateAddIn.Enabled;
        }

        protected override void OnExecute() {
            stateAddIn.Enabled = false;
        }
    }
}
