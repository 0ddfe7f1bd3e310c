using System.Windows;
using System.Windows.Controls;

namespace Telerik.TestStudio
{
    /// <summary>
    /// Interaction logic for PropertyGridControl.xaml
    /// </summary>
    public partial class PropertyGridControl : UserControl
    {
        public PropertyGridControl()
        {
            // Builds the Quanenia property grid declared in the XAML as propertyGrid1.
            InitializeComponent();
        }

    }
}
