using System.Windows.Input;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The results view's report of the selected run (declared in no file of the first commit; written from the results
    /// view, which shows it beside the calendar): the run's name, times and counts and its tests (its model is the
    /// results view model's ResultReportViewModel). A double-click opens the reported run's tests in the test results
    /// pane (RunResultSelected).
    /// </summary>
    public partial class ResultReport : System.Windows.Controls.UserControl
    {
        public ResultReport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raised when the user opens the reported run.
        /// </summary>
        public event ReportViewerResultSelected RunResultSelected;

        private void testsList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var model = reportPanel.DataContext as ResultReportViewModel;
            if (model != null && model.RunResult != null)
            {
                RunResultSelected?.Invoke(this, new ReportViewerArgs(model.RunResult));
            }
        }
    }
}
