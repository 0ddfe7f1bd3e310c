/*
 * Shows one legend entry as three text fields. Symbol, Description and Comment read and write the
 * Text of the XAML-named text elements directly, so the control keeps no copy of these values.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.TestStudio.BaseUI.UI;

namespace ArtOfTest.WebAii.Design.UI
{
    public partial class LegendItemControl : UserControl
    {
        public LegendItemControl()
        {
            // The theme style dictionaries are loaded before InitializeComponent, so the resources
            // they add are already in place when the XAML markup is parsed.
            StylesLoader.LoadStylesForNonStandalone(
                this,
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/PropertyGridStyles.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/CustomScrollViewerStyles.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/ListBoxStyles.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/FindElementStyles.xaml");
            InitializeComponent();
        }

        public string Symbol
        {
            get { return _symbol.Text; }
            set { _symbol.Text = value; }
        }

        public string Description
        {
            get { return _description.Text; }
            set { _description.Text = value; }
        }

        public string Comment
        {
            get { return _comment.Text; }
            set { _comment.Text = value; }
        }

    }
}
