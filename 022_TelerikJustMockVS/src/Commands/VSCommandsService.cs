/*
 * Creates and owns every menu command of the package. The commands share one IStateAddIn and DTE2
 * and are registered with the OleMenuCommandService in CreateCommands. UpdateCommands re-evaluates
 * their enabled state afterwards and does nothing before CreateCommands has run. It also launches
 * the start page executable with a given argument; for analytics it waits for that process and
 * then syncs the tracker's enabled flag with the configuration.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;
using Telerik.JustMock.AddIn;

namespace Telerik.JustMock.VS.Commands
{
    using Analytics = Telerik.JustMock.Analytics;

    public class VSCommandsService
    {
        /// <summary>
        /// Null until CreateCommands runs; UpdateCommands checks for that.
        /// </summary>
        private List<JustMockCommand> justMockCommands;
        private readonly IStateAddIn stateAddIn;
        private readonly DTE2 applicationObject;
        private EnableJustMockCommand enableJustMockCommand;
        private DisableJustMockCommand disableJustMockCommand;
        private UpdateReferencesCommand updateReferencesCommand;

        /// <summary>
        /// Exposed so callers can set CanExecuteUpdateReferencesCommand. It is null until
        /// CreateCommands runs.
        /// </summary>
        public UpdateReferencesCommand UpdateReferencesCommand
        {
            get
            {
                return this.updateReferencesCommand;
            }
        }

        public VSCommandsService(IStateAddIn stateAddIn, DTE2 applicationObject)
        {
            this.applicationObject = applicationObject;
            this.stateAddIn = stateAddIn;
        }

        public void UpdateCommands()
        {
            if (justMockCommands != null)
            {
                foreach (JustMockCommand command in justMockCommands)
                {
                    command.UpdateCommand();
                }
            }
        }

        /// <summary>
        /// Each command pairs the shared command set guid with its PkgCmdIDList value. The three
        /// stored in fields are also kept in the list, so they take part in UpdateCommands like the
        /// rest.
        /// </summary>
        public void CreateCommands(OleMenuCommandService mcs)
        {
            enableJustMockCommand = new EnableJustMockCommand(stateAddIn, this.applicationObject, new System.ComponentModel.Design.CommandID(GuidList.guidTelerik_JustMock_VSCmdSet, PkgCmdIDList.EnableProfiler));
            disableJustMockCommand = new DisableJustMockCommand(stateAddIn, this.applicationObject, new System.ComponentModel.Design.CommandID(GuidList.guidTelerik_JustMock_VSCmdSet, PkgCmdIDList.DisableProfiler));
            updateReferencesCommand = new UpdateReferencesCommand(stateAddIn, this.applicationObject, new System.ComponentModel.Design.CommandID(GuidList.guidTelerik_JustMock_VSCmdSet, PkgCmdIDList.UpdateReferences));

            justMockCommands = new List<JustMockCommand>()
            {
                enableJustMockCommand,
                disableJustMockCommand,
                new WhyProfilerIsDisabledCommand(stateAddIn, this.applicationObject, new System.ComponentModel.Design.CommandID(GuidList.guidTelerik_JustMock_VSCmdSet, PkgCmdIDList.WhyProfilerIsDisabled)),
                new ShowOptionDialogCommand(stateAddIn, this.applicationObject, new System.ComponentModel.Design.CommandID(GuidList.guidTelerik_JustMock_VSCmdSet, PkgCmdIDList.ShowOptions)),
                new ShowDocumentationCommand(stateAddIn, this.applicationObject, new System.ComponentModel.Design.CommandID(GuidList.guidTelerik_JustMock_VSCmdSet, PkgCmdIDList.ShowDocumentation)),
                new ShowAboutDialogCommand(stateAddIn, this.applicationObject, new System.ComponentModel.Design.CommandID(GuidList.guidTelerik_JustMock_VSCmdSet, PkgCmdIDList.ShowAbout)),
                new ShowSuggestAFeatureCommand(stateAddIn, this.applicationObject, new System.ComponentModel.Design.CommandID(GuidList.guidTelerik_JustMock_VSCmdSet, PkgCmdIDList.SuggestAFeature)),
                new ViewReleaseHistoryCommand(stateAddIn, this.applicationObject, new System.ComponentModel.Design.CommandID(GuidList.guidTelerik_JustMock_VSCmdSet, PkgCmdIDList.ViewReleaseHistory)),
                new ReportIssueCommand(stateAddIn, this.applicationObject, new System.ComponentModel.Design.CommandID(GuidList.guidTelerik_JustMock_VSCmdSet, PkgCmdIDList.ReportIssue)),
                new ShowAnalyticsCommand(stateAddIn, this.applicationObject, new System.ComponentModel.Design.CommandID(GuidList.guidTelerik_JustMock_VSCmdSet, PkgCmdIDList.ShowAnalytics)),
                new AddJustMockReferencesCommand(stateAddIn, this.applicationObject, new System.ComponentModel.Design.CommandID(GuidList.guidTelerik_JustMock_VSCmdSet, PkgCmdIDList.AddJustMockReferences)),
                new ShowLicenseInformationCommand(stateAddIn, this.applicationObject, new System.ComponentModel.Design.CommandID(GuidList.guidTelerik_JustMock_VSCmdSet, PkgCmdIDList.LicenseInformation)),
                this.updateReferencesCommand,
            };

            // With a null service the commands are still created but none are registered or given
            // their initial enabled and visible state.
            if (mcs != null)
            {
                foreach (JustMockCommand command in justMockCommands)
                {
                    command.AttachCommand(mcs);
                }
            }
        }

        /// <summary>
        /// Any failure is swallowed silently, for example a missing executable or null parameters,
        /// which fails at Contains.
        /// </summary>
        internal static void StartJustMockStartPage(string parameters)
        {
            try
            {
                using (Process process = Process.Start(Path.Combine(JustMockPackageImplementation.JustMockInstallPath.Value, "JustMockStartPage.exe"), parameters))
                {
                    // Any argument containing "analytics" matches; "-feedback" does not, so
                    // ReportIssueCommand returns immediately after starting the process.
                    if (parameters.Contains("analytics"))
                    {
                        // WaitForExit blocks the calling thread until the start page closes. The
                        // Disposed handler, attached afterwards, runs when the using block
                        // disposes the process.
                        process.WaitForExit();
                        process.Disposed += AnalyticsProcessDisposed;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies the configured EnableAnalytics value into the current tracker, and only when the
        /// two differ.
        /// </summary>
        static void AnalyticsProcessDisposed(object sender, EventArgs e)
        {
            if (Analytics.AnalyticsConfiguration.EnableAnalytics != Analytics.AnalyticsTracker.Current.IsEnabled)
            {
                Analytics.AnalyticsTracker.Current.IsEnabled = Analytics.AnalyticsConfiguration.EnableAnalytics;
            }
        }
    }
}
