/*
 * Main ribbon window of the results viewer, wrapping the resultHost control. Its buttons open
 * .aiiresult files through FakeHost and call resultHost to analyze or export. It also acts as the
 * IHostInteraction that FakeHost.Host talks to; most members of that interface do nothing here,
 * and only the owner window and the native handle carry real values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.Windows.Controls;
using ArtOfTest.WebAii.Core;
using System.Windows.Interop;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.UI;
using Microsoft.Win32;

namespace Telerik.TestStudio.ResultsViewer
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : RadRibbonWindow, IHostInteraction
    {
        #region Constructors
        public MainWindow()
        {
            InitializeComponent();
            // Keeps the two export buttons in step with the lock state that resultHost reports.
            resultHost.ExportButtonsState += new RoutedEventHandler(resultHost_ExportButtonsState);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Asks the user before re-analyzing a run that is already open. GetValueOrDefault treats a
        /// dialog closed without an answer (null) as "no", so AnalyzeRun runs only on an explicit
        /// confirm.
        /// </summary>
        internal void AddExistingResult(RunResultNode resultNode)
        {
            RadWindow.Confirm(new DialogParameters()
            {
                Content = "The RunResult is already loaded in the viewer. Analyze?",
                Owner = this,
                Closed = (object sender1, WindowClosedEventArgs args) =>
                 {
                     if (args.DialogResult.GetValueOrDefault())
                         resultHost.AnalyzeRun(resultNode);
                 }
            });
        }
        #endregion
        protected override void OnActivated(EventArgs e)
        {
            // Runs on every activation, so the host is always pointed back at this window.
            FakeHost.Host.AssignHostInteraction(this);
        }

        void resultHost_ExportButtonsState(object sender, RoutedEventArgs e)
        {
            // Both export buttons share one flag: they are enabled only while resultHost does not
            // lock exports.
            exportToExcelButton.IsEnabled = !resultHost.AreExportButtonsLocked;
            exportToWordButton.IsEnabled = !resultHost.AreExportButtonsLocked;

        }

        private void openRunResultButton_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.DefaultExt = ".aiiresult";
            dlg.Filter = "Test Studio Result documents (.aiiresult)|*.aiiresult";
            // Several result files can be chosen at once, and they are loaded together.
            dlg.Multiselect = true;

            Nullable<bool> result = dlg.ShowDialog();

            // Cancelling the dialog gives false, so nothing is loaded.
            if (result.GetValueOrDefault())
            {
                string[] files = dlg.FileNames;
                // Replaces any earlier list of paths instead of adding to it.
                FakeHost.Paths = files.ToList();
                // The window is set first: a run already loaded is answered through it.
                FakeHost.SetWindow(this);
                FakeHost.Initialize();

            }
        }

        private void exportToWordButton_Click(object sender, RoutedEventArgs e)
        {
            resultHost.ExportToWord();
        }

        private void exportToExcelButton_Click(object sender, RoutedEventArgs e)
        {
            resultHost.ExportToExcell();
        }

        private void analyzeButton_Click(object sender, RoutedEventArgs e)
        {
            resultHost.AnalyzeSelectedRun();
        }

        #region IHostInteraction Members

        public void SetHostStatus(string status, bool showProgressBar)
        {
        }

        public void LogMessage(string message, bool includeTimestamp)
        {
        }

        public void SetTestContext(ArtOfTest.Common.Design.ProjectModel.TestBase test)
        {
        }

        public void LaunchRecorder()
        {
        }

        public void ExecuteTestInContext()
        {
        }

        public void SwitchUIContext(UIWindowsContext context)
        {
        }

        /// <summary>
        /// The setter is private and never called here, so this stays at the enum's default value.
        /// </summary>
        public UIWindowsContext ActiveView { get; private set; }

        public Window OwnerWindow { get { return this; } }

        public void SetStepContext(AutomationStep step)
        {
        }

        public void ShowModalBusyIndicator(bool bShow, string strMessage)
        {
        }

        public void ReloadPerformanceHistory()
        {
        }

        public IntPtr MainWindowHandle { get { return GetMainWindow(); } }

        public IntPtr GetMainWindow()
        {
            WindowInteropHelper helper = new WindowInteropHelper(this);
            // Handle is IntPtr.Zero until the native window has been created.
            return helper.Handle;
        }

        public ArtOfTest.WebAii.Design.UI.ICommandHandler GetContextView(UIWindowsContext context)
        {
            // Callers get no command handler for any context.
            return null;
        }

        public void EnableBrowserSelection(BrowserType type, bool enable)
        {
        }

        public void SelectBrowser(BrowserType type)
        {
        }

        public QuickExecutionInfo GetQuickExecutionInfo()
        {
            // No quick-execution info is offered, so callers receive null.
            return null;
        }

        public void SetResultContext(RunResult runResult, bool drillDown)
        {
        }
        #endregion
    }




}
