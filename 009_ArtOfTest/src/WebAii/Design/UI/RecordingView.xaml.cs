/*
 * Hosts the recording settings page; only tab-control and control styles are loaded ahead of
 * InitializeComponent, after which the given view model is set as the data context.
 */
using System.Windows.Controls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.UI;
using Telerik.TestStudio.BaseUI.UI;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for RecordingView.xaml
    /// </summary>
    public partial class RecordingView : UserControl
    {
        public RecordingView(RecordingViewModel dataContext)
        {
            StylesLoader.LoadStylesForNonStandalone(this, StylesLoader.TabControlStyles, StylesLoader.ControlStylesStyleUri);
            InitializeComponent();
            DataContext = dataContext;
        }
    }
}
