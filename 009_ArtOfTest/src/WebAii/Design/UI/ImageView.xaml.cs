/*
 * Shows the element image settings bound to the given view model and records an analytics event
 * whenever the control is loaded.
 */
using ArtOfTest.WebAii.Design.UI;
using System.Windows;
using System.Windows.Controls;
using Telerik.TestStudio.Analytics;
using Telerik.TestStudio.BaseUI.UI;

namespace ArtOfTest.WebAii.Design.UI
{
    public partial class ImageView : UserControl
    {
        public ImageView(ImageCapturingViewModel dataContext)
        {
            StylesLoader.LoadStylesForNonStandalone(this, StylesLoader.TabControlStyles);
            InitializeComponent();
            DataContext = dataContext;
            Loaded += ImageViewLoaded;
        }

        private void ImageViewLoaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control re-enters the visual tree, so this event may
            // be recorded more than once per view.
            AnalyticsManager.Instance.TrackEvent("SettingsElementImages", "Show", "Show", 1);
        }
    }
}
