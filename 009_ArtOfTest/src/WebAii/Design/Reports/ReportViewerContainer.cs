// ReportViewerContainer is declared in no file of the first commit: written from its caller, the standalone IDE's reports
// view (part 078), which shows it in its Reports panel, loads it with the runs of the current week from the project
// folder or from the scheduling server's storage, exports it as PNG or HTML, takes a deleted run out of it, empties it
// when the project closes, and opens a run double-clicked in it in the results view (DrillDown).
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Execution.Scheduling;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;

namespace ArtOfTest.WebAii.Design.Reports
{
    /// <summary>
    /// The report of the runs of a span of days: one row per run (name, start, end, passed, tests).
    /// </summary>
    public class ReportViewerContainer : UserControl
    {
        private readonly ObservableCollection<LightRunResult> runs = new ObservableCollection<LightRunResult>();
        private readonly TextBlock header = new TextBlock { Margin = new Thickness(4) };
        private readonly ListView list = new ListView();

        public ReportViewerContainer()
        {
            GridView columns = new GridView();
            columns.Columns.Add(new GridViewColumn { Header = "Run", DisplayMemberBinding = new Binding("Name") });
            columns.Columns.Add(new GridViewColumn { Header = "Started", DisplayMemberBinding = new Binding("StartTime") });
            columns.Columns.Add(new GridViewColumn { Header = "Ended", DisplayMemberBinding = new Binding("EndTime") });
            columns.Columns.Add(new GridViewColumn { Header = "Passed", DisplayMemberBinding = new Binding("IsPassed") });
            columns.Columns.Add(new GridViewColumn { Header = "Tests", DisplayMemberBinding = new Binding("AllCount") });
            list.View = columns;
            list.ItemsSource = runs;
            list.MouseDoubleClick += (sender, e) =>
            {
                LightRunResult run = list.SelectedItem as LightRunResult;
                if (run != null && DrillDown != null)
                {
                    DrillDown(this, new ReportViewerArgs(run.RunResult));
                }
            };

            DockPanel panel = new DockPanel();
            DockPanel.SetDock(header, Dock.Top);
            panel.Children.Add(header);
            panel.Children.Add(list);
            Content = panel;
            LoadEmptyState();
        }

        /// <summary>
        /// A run of the report was double-clicked.
        /// </summary>
        public event ReportViewerDrillDownHandler DrillDown;

        /// <summary>
        /// There is a report to export (at least one run shown).
        /// </summary>
        public bool CanExportAsPng
        {
            get { return runs.Count > 0; }
        }

        /// <summary>
        /// Shows the open project's runs started from the first to the last day given: those of its results folder, and
        /// with the scheduling server as provider those of the server's storage too. The project's results are read
        /// whole, as the results calendar reads them, so its results folder keeps all of them.
        /// </summary>
        internal void LoadReportViewer(DateTime start, DateTime end, ReportsProviderType provider)
        {
            Project project = Orchestrator.Current == null ? null : Orchestrator.Current.Project;
            if (project == null || project.RootNode == null)
            {
                LoadEmptyState();
                return;
            }

            Uri storageUri = provider == ReportsProviderType.SchedulingServerProvider ? Task.Run(() => Communicator.GetStorageServiceUri()).Result : null;
            runs.Clear();
            foreach (RunResultNode node in project.RootNode.Results.ReloadResults(DateTime.MinValue, DateTime.MaxValue, storageUri)
                .Where(n => n.LightRunResult != null && n.LightRunResult.StartTime.Date >= start.Date && n.LightRunResult.StartTime.Date <= end.Date)
                .OrderBy(n => n.LightRunResult.StartTime))
            {
                runs.Add(node.LightRunResult);
            }

            string source = provider == ReportsProviderType.SchedulingServerProvider
                ? (storageUri == null ? "the project folder (the scheduling server's storage can't be reached)" : "the project folder and the scheduling server")
                : "the project folder";
            header.Text = string.Format("Runs from {0:d} to {1:d}, from {2}: {3}", start, end, source, runs.Count);
        }

        /// <summary>
        /// Takes a run out of the report (it was deleted: the host's RunResultDeleted gives its light result).
        /// </summary>
        internal void RemoveTestResult(LightRunResult result)
        {
            foreach (LightRunResult run in runs.Where(r => r.Id == result.Id).ToList())
            {
                runs.Remove(run);
            }
        }

        /// <summary>
        /// No project is open: the report is empty.
        /// </summary>
        public void LoadEmptyState()
        {
            runs.Clear();
            header.Text = "Open a project to see the report of its runs.";
        }

        /// <summary>
        /// Saves the report as shown into a PNG file the user picks.
        /// </summary>
        public void ExportAsPng()
        {
            string file = PickFile("PNG image (*.png)|*.png");
            if (file == null)
            {
                return;
            }

            RenderTargetBitmap bitmap = new RenderTargetBitmap(Math.Max(1, (int)ActualWidth), Math.Max(1, (int)ActualHeight), 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(this);
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            using (FileStream stream = File.Create(file))
            {
                encoder.Save(stream);
            }
        }

        /// <summary>
        /// Saves the report's rows as an HTML table into a file the user picks.
        /// </summary>
        public void ExportAsHtml()
        {
            string file = PickFile("HTML page (*.html)|*.html");
            if (file == null)
            {
                return;
            }

            StringBuilder html = new StringBuilder();
            html.Append("<html><body><h3>").Append(WebUtility.HtmlEncode(header.Text)).Append("</h3><table border=\"1\">");
            html.Append("<tr><th>Run</th><th>Started</th><th>Ended</th><th>Passed</th><th>Tests</th></tr>");
            foreach (LightRunResult run in runs)
            {
                html.AppendFormat("<tr><td>{0}</td><td>{1}</td><td>{2}</td><td>{3}</td><td>{4}</td></tr>",
                    WebUtility.HtmlEncode(run.Name), run.StartTime, run.EndTime, run.IsPassed, run.AllCount);
            }
            html.Append("</table></body></html>");
            File.WriteAllText(file, html.ToString());
        }

        private static string PickFile(string filter)
        {
            Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog { Filter = filter };
            return dialog.ShowDialog() == true ? dialog.FileName : null;
        }
    }
}
