/*
 * Builds and owns the package's menu commands and launches the start page executable.
 * CreateCommands must run first: it creates each command with an id in the
 * guidTelerik_JustMock_VSCmdSet command set and keeps them all in one list. When a menu command
 * service is given, it also attaches each command, which sets its first state and registers it.
 * UpdateCommands then asks each command to refresh its enabled state, and does nothing before
 * CreateCommands. The update-references command is also exposed, so that its
 * CanExecuteUpdateReferencesCommand flag can be set from outside.
 */
using System;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Diagnostics;
using EnvDTE80;
using Microsoft.VisualStudio.Shell;
using Telerik.JustMock.AddIn;
using System.IO;
using Telerik.JustMock.Analytics;
using Telerik.JustMock.VS.Helpers;

namespace Telerik.JustMock.VS.Async.Commands {
    public class VSCommandsService {
        /// <summary>
        /// Null until CreateCommands runs; the list order is the order in which commands are
        /// attached and refreshed.
        /// </summary>
        private List<JustMockCommand> justMockCommands;

        private readonly IStateAddIn stateAddIn;
        private readonly DTE2 applicationObject;
        private readonly Package package;

        private EnableJustMockCommand enableJustMockCommand;
        private DisableJustMockCommand disableJustMockCommand;
        private UpdateReferencesCommand updateReferencesCommand;
        /// <summary>
        /// Null before CreateCommands has run.
        /// </summary>
        public UpdateReferencesCommand UpdateReferencesCommand
        {
            get { return updateReferencesCommand; }
        }

        public VSCommandsService(IStateAddIn stateAddIn, DTE2 applicationObject, Package package) {
            this.stateAddIn = stateAddIn;
            this.applicationObject = applicationObject;
            this.package = package;
        }

        public void UpdateCommands() {
            if (justMockCommands != null) {
                foreach (var justMockCommand in justMockCommands) {
                    justMockCommand.UpdateCommand();
                }
            }
        }

        public void CreateCommands(OleMenuCommandService mcs) {
            // Each number is a command id inside the shared command set, and every id is used only
            // once in this method.
            enableJustMockCommand = new EnableJustMockCommand(
                stateAddIn,
                applicationObject,
                package,
                new CommandID(GuidList.guidTelerik_JustMock_VSCmdSet, 769));

            disableJustMockCommand = new DisableJustMockCommand(
                stateAddIn,
                applicationObject,
                package,
                new CommandID(GuidList.guidTelerik_JustMock_VSCmdSet, 770));

            updateReferencesCommand = new UpdateReferencesCommand(stateAddIn, applicationObject, package,
                new CommandID(GuidList.guidTelerik_JustMock_VSCmdSet, 786));

            // The list includes the three commands also kept in fields, so UpdateCommands
            // refreshes all eighteen commands.
            justMockCommands = new List<JustMockCommand>() {
                enableJustMockCommand,

                disableJustMockCommand,

                new WhyProfilerIsDisabledCommand(stateAddIn, applicationObject, package,
                    new CommandID(GuidList.guidTelerik_JustMock_VSCmdSet, 768)),

                new ShowIntegrationsDialogCommand(
                    stateAddIn,
                    applicationObject,
                    package,
                    new CommandID(GuidList.guidTelerik_JustMock_VSCmdSet, 771)),

                new ShowOptionDialogCommand(
                    stateAddIn,
                    applicationObject,
                    package,
                    new CommandID(GuidList.guidTelerik_JustMock_VSCmdSet, 772)),

                new ShowDocumentationCommand(
                    stateAddIn,
                    applicationObject,
                    package,
                    new CommandID(GuidList.guidTelerik_JustMock_VSCmdSet, 773)),

                new ShowAboutDialogCommand(
                    stateAddIn,
                    applicationObject,
                    package,
                    new CommandID(GuidList.guidTelerik_JustMock_VSCmdSet, 774)),

                new ShowSuggestAFeatureCommand(
                    stateAddIn,
                    applicationObject,
                    package,
                    new CommandID(GuidList.guidTelerik_JustMock_VSCmdSet, 775)),

                new ViewReleaseHistoryCommand(
                    stateAddIn,
                    applicationObject,
                    package,
                    new CommandID(GuidList.guidTelerik_JustMock_VSCmdSet, 776)),

                new ReportIssueCommand(
                    stateAddIn,
                    applicationObject,
                    package,
                    new CommandID(GuidList.guidTelerik_JustMock_VSCmdSet, 777)),

                new ShowAnalyticsCommand(stateAddIn,
                    applicationObject,
                    package,
                    new CommandID(GuidList.guidTelerik_JustMock_VSCmdSet, 784)),

                new AddJustMockReferencesCommand(stateAddIn,
                    applicationObject,
                    package,
                    new CommandID(GuidList.guidTelerik_JustMock_VSCmdSet, 785)),

                new ShowLicenseInformationCommand(
                    stateAddIn,
                    applicationObject,
                    package,
                    new CommandID(GuidList.guidTelerik_JustMock_VSCmdSet, 787)),

                updateReferencesCommand,

                new EnableDebugWindowCommand(stateAddIn, applicationObject, package,
                    new CommandID(GuidList.guidTelerik_JustMock_VSCmdSet, 1026)),

                new DisableDebugWindowCommand(stateAddIn, applicationObject, package,
                    new CommandID(GuidList.guidTelerik_JustMock_VSCmdSet, 1027)),

                new ShowDebugWindowCommand(stateAddIn, applicationObject, package,
                    new CommandID(GuidList.guidTelerik_JustMock_VSCmdSet, 1025)),

                new FindCommand(stateAddIn, applicationObject, package,
                    new CommandID(GuidList.guidTelerik_JustMock_VSCmdSet, 1028)),
            };

            // Without a service the commands are still created and listed, but none is registered
            // with a menu service.
            if (mcs != null) {
                foreach (var justMockCommand in justMockCommands) {
                    justMockCommand.AttachCommand(mcs);
                }
            }
        }

        /// <summary>
        /// Starts the start page executable from the install folder with the given arguments, and
        /// swallows any failure, such as a missing file. When the arguments contain "analytics",
        /// the call blocks until the process exits. The Disposed handler is then subscribed just
        /// before the using block disposes the process, so AnalyticsProcessDisposed runs as that
        /// block ends.
        /// </summary>
        internal static void StartJustMockStartPage(string parameters)
        {
            try 
            {
                using (var process = Process.Start(Path.Combine(InstallPathHelper.JustMockInstallPath.Value, "JustMockStartPage.exe"), parameters)) {
                    if (parameters.Contains("analytics")) {
                        process.WaitForExit();
                        process.Disposed += AnalyticsProcessDisposed;
                    }
                }
            }
            catch {
                /// nothing to handle
            }
        }

        /// <summary>
        /// Copies AnalyticsConfiguration.EnableAnalytics into the tracker only when the two differ.
        /// For example, a configuration of false with the tracker on turns the tracker off, while
        /// equal values leave it untouched.
        /// </summary>
        private static void AnalyticsProcessDisposed(object sender, EventArgs e) {
            if (AnalyticsConfiguration.EnableAnalytics != AnalyticsTracker.Current.IsEnabled) {
                AnalyticsTracker.Current.IsEnabled = AnalyticsConfiguration.EnableAnalytics;
            }
        }
    }
}
