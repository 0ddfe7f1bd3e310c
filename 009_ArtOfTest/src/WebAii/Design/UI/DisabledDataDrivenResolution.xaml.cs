/*
 * Sets up a themed user control by loading the theme's brush, control, text and find-element style
 * dictionaries before the XAML content is built.
 */
namespace ArtOfTest.WebAii.Design.UI
{
    using System.Windows.Controls;
    using System.Windows.Threading;
    using Telerik.TestStudio.BaseUI.UI;
    public partial class DisabledDataDrivenResolution : UserControl
    {
        public DisabledDataDrivenResolution()
        {
            // The styles are loaded before InitializeComponent so that resources the XAML refers
            // to can be found while it is being parsed.
            StylesLoader.LoadStylesForNonStandalone(this,
                                    "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/Brushes.xaml",
                                    "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/ControlStyles.xaml",
                                    "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/TextStyles.xaml",
                                    "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/FindElementStyles.xaml");

            InitializeComponent();
        }
    }
}
