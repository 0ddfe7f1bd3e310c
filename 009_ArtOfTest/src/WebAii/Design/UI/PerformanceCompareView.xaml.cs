using System.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The performance tab's compare view: the active profile's run beside the benchmark's (its
    /// DataContext is the tab's PerformanceMainViewModel).
    /// </summary>
    public partial class PerformanceCompareView : UserControl
    {
        public PerformanceCompareView()
        {
            InitializeComponent();
        }
    }
}
