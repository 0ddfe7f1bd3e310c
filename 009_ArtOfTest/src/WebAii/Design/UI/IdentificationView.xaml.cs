/*
 * Hosts the identification settings page: shared brush, tab-control and control styles are loaded
 * before InitializeComponent builds the XAML, then the given view model becomes the data context.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.Windows.Data;

namespace ArtOfTest.WebAii.Design.UI
{
    public partial class IdentificationView : UserControl
    {

        public IdentificationView(IdentificationViewModel dataContext)
        {
            StylesLoader.LoadStylesForNonStandalone(this, StylesLoader.BrushesStyleUri, StylesLoader.TabControlStyles, StylesLoader.ControlStylesStyleUri);
            InitializeComponent();            
            DataContext = dataContext;            
        }        
    }
}
