/*
 * Code-behind for the browsers settings view: it loads four theme style dictionaries, builds the
 * XAML content, and then binds that content to the BrowsersViewModel it is given.
 */
using ArtOfTest.WebAii.Design.UI;
using System.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    public partial class BrowsersView : UserControl
    {
        public BrowsersView(BrowsersViewModel dataContext)
        {
            Telerik.TestStudio.BaseUI.UI.StylesLoader.LoadStylesForNonStandalone(this, new[] { "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/Brushes.xaml", "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/TabControlStyles.xaml", "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/TextStyles.xaml", "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/ControlStyles.xaml" });
            InitializeComponent();
            // The bindings in the markup resolve against the view model that was passed in.
            DataContext = dataContext;
        }
    }
}
