/*
 * Code-behind for a control that holds an Edge WebDriver path. Unlike the other views here, it
 * takes no view model from its caller. It loads the shared theme styles, builds its XAML, and then
 * creates its own view model.
 */
using ArtOfTest.WebAii.Design.UI;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;
using UserControl = System.Windows.Controls.UserControl;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for EdgeWebDriverPathControl.xaml
    /// </summary>
    public partial class EdgeWebDriverPathControl : UserControl
    {
        #region Constructors
        public EdgeWebDriverPathControl()
        {
            // The styles are loaded before InitializeComponent so they exist when the markup is
            // parsed.
            Telerik.TestStudio.BaseUI.UI.StylesLoader.LoadStylesForNonStandalone(this, new[] { "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/Brushes.xaml", "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/TabControlStyles.xaml", "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/TextStyles.xaml", "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/ControlStyles.xaml" });
            InitializeComponent();
            // Each instance creates a new EdgeWebDriverPathControlViewModel. Because of that, the
            // parameterless constructor is enough to build a fully bound control.
            DataContext = new EdgeWebDriverPathControlViewModel();
        }
        #endregion
    }
}
