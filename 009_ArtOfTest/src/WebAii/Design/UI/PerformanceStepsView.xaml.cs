using System.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The performance tab's steps view: the active profile's steps with their server, client and
    /// total times (its DataContext is the tab's PerformanceMainViewModel).
    /// </summary>
    public partial class PerformanceStepsView : UserControl
    {
        public PerformanceStepsView()
        {
            InitializeComponent();
        }
    }
}
