/*
 * Code-behind for the analytics settings view: it loads shared theme styles into the control,
 * builds its XAML content, and binds that content to the AnalyticsViewModel the caller passes in.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ArtOfTest.WebAii.Design.UI;

namespace ArtOfTest.WebAii.Design.UI
{
    public partial class AnalyticsSettingsView : UserControl
    {
        public AnalyticsSettingsView(AnalyticsViewModel dataContext)
        {
            // The style dictionaries are loaded before InitializeComponent, so they are already in
            // place when the markup is parsed.
            Telerik.TestStudio.BaseUI.UI.StylesLoader.LoadStylesForNonStandalone(this, new[] { "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/Brushes.xaml", "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/TabControlStyles.xaml", "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/ControlStyles.xaml" });
            InitializeComponent();

            // The DataContext is set last, once the visual tree exists.
            DataContext = dataContext;
        }
    }
}
