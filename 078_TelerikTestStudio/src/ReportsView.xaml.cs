/*
 * Shows test-run reports inside a standalone host and responds to its ribbon commands. Initialize
 * stores the host, subscribes to its project and result events, and creates the
 * ReportViewerContainer that every other member relies on, so it must run first. Opening a project
 * or loading results shows the current week from disk. Closing a project shows the empty state,
 * and deleted results are taken out of the view. Ribbon commands reload the same seven-day range
 * from the scheduling server or from disk, or export the report. Drilling into a result passes it
 * to the host's UI.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design;
using System.Windows.Threading;
using System.Threading;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Reports;
using System.Globalization;

namespace Telerik.TestStudio
{
    /// <summary>
    /// Interaction logic for ReportsView.xaml
    /// </summary>
    public partial class ReportsView : UserControl, IStandaloneView, ICommandHandler
    {
        #region Constructor

        public ReportsView()
        {
            InitializeComponent();
        }
        #endregion

        #region ICommandHandler Members


        /// <summary>
        /// The current command handler contract (ICommandHandler): routed to the older form below, with the
        /// command's source as its argument.
        /// </summary>
        public void HandleCommand(System.Windows.Input.RoutedCommand command, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // A null e is passed on as a null argument instead of throwing; the command-based
            // overload does not use that argument.
            HandleCommand((System.Windows.Input.ICommand)command, e == null ? null : e.OriginalSource);
        }

        public bool CanExecute(System.Windows.Input.RoutedCommand command, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            // The event arguments are dropped, so whether a command can run depends only on the
            // command itself.
            return CanExecute((System.Windows.Input.ICommand)command);
        }

        public void HandleCommand(System.Windows.Input.ICommand iCommand, object commandArgs)
        {
            // Commands are compared by reference with the RibbonCommands instances; a command that
            // is not a RibbonUICommand makes this cast throw.
            RibbonUICommand command = (RibbonUICommand)iCommand;

            if (command == RibbonCommands.ReportsReloadFromServer)
            {
                DateTime sow = StartOfWeek();
                // Shows seven days, from the start of the week through six days later.
                this.reportsContainer.LoadReportViewer(sow, sow.AddDays(6), ReportsProviderType.SchedulingServerProvider);
            }
            else if (command == RibbonCommands.ReportsReloadFromDisk)
            {
                DateTime sow = StartOfWeek();
                this.reportsContainer.LoadReportViewer(sow, sow.AddDays(6), ReportsProviderType.FileSystemProvider);
            }
            else if (command == RibbonCommands.ReportsPngExport)
            {
                reportsContainer.ExportAsPng();
            }
            else if (command == RibbonCommands.ReportsHtmlExport)
            {
                reportsContainer.ExportAsHtml();
            }
        }

        public bool CanExecute(System.Windows.Input.ICommand iCommand)
        {
            RibbonUICommand command = (RibbonUICommand)iCommand;

            if (command == RibbonCommands.ReportsReloadFromServer)
            {
                // Reloading from the server needs both a selected project and a live connection to
                // the scheduling server.
                return this.host.SelectedProject != null && this.host.SchedulingManager.IsConnectedToServer;
            }

            if (command == RibbonCommands.ReportsReloadFromDisk)
            {
                return this.host.SelectedProject != null;
            }

            if (command == RibbonCommands.ReportsPngExport)
            {
                return reportsContainer.CanExportAsPng;
            }

            if (command == RibbonCommands.ReportsHtmlExport)
            {
                return reportsContainer.CanExportAsPng;
            }

            // Any command not matched above is reported as unavailable.
            return false;
        }
        #endregion

        #region Private Methods
        private void host_ProjectOpened(object sender, ArtOfTest.WebAii.Design.EventArguments.ProjectEventArgs e)
        {
            LoadReportViewer();
        }

        private void host_ResultsLoaded(object sender, ArtOfTest.WebAii.Design.EventArguments.ResultsLoadedEventArgs e)
        {
            // A results-loaded event arriving while no project is open does not reload the view.
            if (Orchestrator.Current.Project != null)
            {
                LoadReportViewer();
            }
        }

        /// <summary>
        /// Shows the current week from the file system, the same range the disk-reload command
        /// uses.
        /// </summary>
        private void LoadReportViewer()
        {
            DateTime sow = StartOfWeek();
            this.reportsContainer.LoadReportViewer(sow, sow.AddDays(6), ReportsProviderType.FileSystemProvider);
        }

        private void host_RunResultDeleted(object sender, ArtOfTest.WebAii.Design.EventArguments.LightRunResultEventArgs e)
        {
            reportsContainer.RemoveTestResult(e.LightRunResult);
        }

        private void host_ProjectClosed(object sender, ArtOfTest.WebAii.Design.EventArguments.ProjectClosedEventArg e)
        {
            reportsContainer.LoadEmptyState();
        }

        private void reportsContainer_DrillDown(object sender, ReportViewerArgs args)
        {
            // Hands the result that was drilled into to the host, so the UI can switch to that
            // result.
            host.UIInteraction.SetResultContext(args.Result);
        }

        /// <summary>
        /// Uses the current thread's culture to decide which day starts the week.
        /// </summary>
        private static DateTime StartOfWeek()
        {
            CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;
            DayOfWeek fdow = ci.DateTimeFormat.FirstDayOfWeek;
            DateTime today = DateTime.Today;
            // Adding 7 keeps the left operand from going negative, so the modulo gives 0 to 6. For
            // example, with Monday (1) as the first day and today a Sunday (0), (7 + 0 - 1) % 7 =
            // 6, so the method steps back six days to Monday.
            int daysSinceStart = (7 + ((int)today.DayOfWeek - (int)fdow)) % 7;
            return today.AddDays(-daysSinceStart);
        }
        #endregion

        #region IStandaloneView Members
        /// <summary>
        /// Both fields are null until Initialize runs.
        /// </summary>
        private StandaloneHost host;
        private ReportViewerContainer reportsContainer;

        public void Initialize(StandaloneHost host)
        {
            this.host = host;
            this.host.RunResultDeleted += new EventHandler<LightRunResultEventArgs>(host_RunResultDeleted);
            this.host.ProjectOpened += new EventHandler<ProjectEventArgs>(host_ProjectOpened);
            this.host.ProjectClosed += new EventHandler<ProjectClosedEventArg>(host_ProjectClosed);
            this.host.ResultsLoaded += new EventHandler<ResultsLoadedEventArgs>(host_ResultsLoaded);

            // The container is created in code rather than in the XAML and placed into
            // PANEL_Reports so that the view displays it.
            this.reportsContainer = new ReportViewerContainer();
            this.reportsContainer.DrillDown += new ReportViewerDrillDownHandler(reportsContainer_DrillDown);
            this.PANEL_Reports.Content = this.reportsContainer;
        }

        #endregion
    }
}
