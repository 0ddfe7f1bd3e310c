/*
 * Common base for the package's menu commands. Each command wraps an OleMenuCommand whose handler
 * is Execute, which calls the overridable OnExecute and discards any exception. Subclasses tailor
 * CanExecute, IsVisible, Identifier and ShouldTrackExecute. AttachCommand sets the initial enabled
 * and visible state and registers the command; UpdateCommand later refreshes only Enabled. The
 * default OnExecute sends an analytics event named by Identifier when ShouldTrackExecute is true,
 * so an override records it only if it calls base.
 */
using EnvDTE80;
using Microsoft.VisualStudio.Shell;
using System;
using System.ComponentModel.Design;
using Telerik.JustMock.AddIn;

namespace Telerik.JustMock.VS.Commands
{
    using Analytics = Telerik.JustMock.Analytics;

    public interface IJustMockCommand
    {
        /// <summary>
        /// Used for commands that support toggling.
        /// </summary>
        void UpdateCommand();

        void AttachCommand(OleMenuCommandService mcs);
    }

    public abstract class JustMockCommand : IJustMockCommand
    {
        readonly DTE2 application;
        protected OleMenuCommand mainCommand;
        protected IStateAddIn stateAddIn;

        public JustMockCommand(IStateAddIn stateAddIn, DTE2 application, CommandID commandId)
        {
            this.stateAddIn = stateAddIn;
            this.application = application;
            // Execute is the handler bound to the shell command. The CommandID it is given
            // determines which menu item triggers it.
            this.mainCommand = new OleMenuCommand(this.Execute, commandId);
        }

        public DTE2 Application
        {
            get
            {
                return this.application;
            }
        }

        public virtual string Identifier
        {
            get
            {
                return "Not set";
            }
        }

        public virtual bool ShouldTrackExecute
        {
            get
            {
                return false;
            }
        }

        public virtual bool CanExecute()
        {
            return true;
        }

        public virtual bool IsVisible()
        {
            return true;
        }

        /// <summary>
        /// Any exception from OnExecute is caught and dropped, so a failing command never throws
        /// back into the shell.
        /// </summary>
        public void Execute(object sender, EventArgs e)
        {
            try
            {
                this.OnExecute();
            }
            catch (Exception)
            {
            }
        }

        protected virtual void OnExecute()
        {
            if (ShouldTrackExecute)
            {
                TrackExecute();
            }
        }

        void TrackExecute()
        {
            var analyticsArgs = new Analytics.AnalyticsData { Id = Identifier };
            Analytics.AnalyticsTracker.Current.TrackEvent(analyticsArgs);
        }

        /// <summary>
        /// Visible is never recomputed here, so IsVisible takes effect only once, in AttachCommand.
        /// Enabled is refreshed only while the command is visible.
        /// </summary>
        public virtual void UpdateCommand()
        {
            if (this.mainCommand.Visible)
                this.mainCommand.Enabled = CanExecute();
        }

        /// <summary>
        /// The initial Enabled and Visible states are computed before the command is handed to the
        /// command service.
        /// </summary>
        public virtual void AttachCommand(OleMenuCommandService mcs)
        {
            this.mainCommand.Enabled = CanExecute();
            this.mainCommand.Visible = IsVisible();

            mcs.AddCommand(this.mainCommand);
        }
    }
}
