using System.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The performance tab's details view: the active profile's sample views (the blended view of
    /// its counters and HTTP traffic first, then one for each profiler component) and the one
    /// selected (its DataContext is the tab's PerformanceMainViewModel).
    /// </summary>
    public partial class PerformanceDetailsView : UserControl
    {
        public PerformanceDetailsView()
        {
            InitializeComponent();
        }

        internal PerformanceMainViewModel ViewModel
        {
            get { return DataContext as PerformanceMainViewModel; }
        }

        /// <summary>
        /// Shows the blended view of the active profile (after another profile or test was chosen).
        /// </summary>
        public void UpdateBlendedView()
        {
            if (ViewModel != null && ViewModel.ActiveProfile != null)
            {
                ViewModel.ActiveProfile.SelectedSampleViewModel = ViewModel.ActiveProfile.BlendedSampleDataViewModel;
            }
        }
    }
}
