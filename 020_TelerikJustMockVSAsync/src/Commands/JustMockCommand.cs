/*
 * Base class for the menu commands. The constructor wraps Execute in an OleMenuCommand for the
 * given CommandID. AttachCommand sets the initial Enabled and Visible state from the overridable
 * CanExecute and IsVisible, then registers the command with the menu service, and UpdateCommand
 * later re-reads CanExecute. Execute runs OnExecute and discards any exception, so a failing
 * command shows nothing unless the subclass reports the error itself. The base OnExecute sends an
 * analytics event named by Identifier only when ShouldTrackExecute is true.
 */
using System;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;
using System.ComponentModel.Design;
using Telerik.JustMock.AddIn;
using Telerik.JustMock.Analytics;

namespace Telerik.JustMock.VS.Async.Commands {
    public abstract class JustMockCommand : IJustMockCommand {
        private readonly DTE2 application;
        protected OleMenuCommand mainCommand;

        protected IStateAddIn stateAddIn;
        private readonly Package package;

        public JustMockCommand(IStateAddIn stateAddIn, DTE2 application, Package package, CommandID commandId) {
            this.stateAddIn = stateAddIn;
            this.application = application;
            this.package = package;
            mainCommand = new OleMenuCommand(Execute, commandId);
        }

        public DTE2 Application {
            get { return application; }
        }

        public Package Package {
            get { return package; }
        }

        public virtual string Identifier {
            get { return "Not set"; }
        }

        public virtual bool ShouldTrackExecute {
            get { return false; }
        }

        public virtual bool CanExecute() {
            return true;
        }

        public virtual bool IsVisible() {
            return true;
        }

        public void Execute(object sender, EventArgs e) {
            try {
                OnExecute();
            }
            catch (Exception) {

            }
        }

        protected virtual void OnExecute() {
            if (ShouldTrackExecute) {
                TrackExecute();
            }
        }

        private void TrackExecute() {
            var eventData = new AnalyticsData {
                Id = Identifier
            };

            AnalyticsTracker.Current.TrackEvent(eventData);
        }

        public virtual void UpdateCommand() {
            // Visibility is set only in AttachCommand, and the enabled state is refreshed only for
            // commands that are visible.
            if (mainCommand.Visible) {
                mainCommand.Enabled = CanExecute();
            }
        }

        public virtual void AttachCommand(OleMenuCommandService mcs) {
            mainCommand.Enabled = CanExecute();
            mainCommand.Visible = IsVisible();
            mcs.AddCommand(mainCommand);
        }
        
    }
}
