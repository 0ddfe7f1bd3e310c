/*
 * Menu command that sets Enabled on the shared IStateAddIn to false. It can run only while the
 * trial has not expired and the state is currently enabled, so it is available exactly when
 * EnableJustMockCommand is not (apart from expiry, which disables both).
 */
using System.ComponentModel.Design;
using EnvDTE80;
using Telerik.JustMock.AddIn;

namespace Telerik.JustMock.VS.Commands
{
    public class DisableJustMockCommand : JustMockCommand
    {
        public DisableJustMockCommand(IStateAddIn stateAddIn, DTE2 application, CommandID commandId)
            : base(stateAddIn, application, commandId)
        {
            this.stateAddIn = stateAddIn;
        }

        /// <summary>
        /// Used by the base TrackExecute as the Id of the analytics event.
        /// </summary>
        public override string Identifier
        {
            get
            {
                return "DisableJustMockCommand";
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

            return this.stateAddIn.Enabled;
        }

        protected override void OnExecute()
        {
            this.stateAddIn.Enabled = false;
        }
    }
}
