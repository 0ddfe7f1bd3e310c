using System.Windows.Controls;
using Telerik.TestStudio.Interfaces.Profiler;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The details view of a profile's blended samples: the servers' performance counters, each
    /// shown or hidden by its check box, and the HTTP traffic in the viewing time range.
    /// </summary>
    public partial class PerformanceBlendedSampleDataView : UserControl, IProfilerSampleView, IProfilerSampleConfigurationView
    {
        public PerformanceBlendedSampleDataView()
        {
            InitializeComponent();
        }

        public PerformanceBlendedSampleDataViewModel ViewModel
        {
            get { return DataContext as PerformanceBlendedSampleDataViewModel; }
            set { DataContext = value; }
        }
    }
}
