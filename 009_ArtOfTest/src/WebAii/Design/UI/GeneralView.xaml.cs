/*
 * Hosts the general settings page, loading brush, tab-control and control styles before
 * InitializeComponent and then binding the given view model as data context.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Telerik.TestStudio.BaseUI.UI;


namespace ArtOfTest.WebAii.Design.UI
{
    public partial class GeneralView : UserControl
    {
        public GeneralView(GeneralViewModel dataContext)
        {
            StylesLoader.LoadStylesForNonStandalone(this, StylesLoader.BrushesStyleUri, StylesLoader.TabControlStyles, StylesLoader.ControlStylesStyleUri);
            InitializeComponent();
            DataContext = dataContext;           
        }

    }
}
