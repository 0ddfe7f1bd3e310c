using System.Windows.Markup;

// The XML namespace that XAML files map for the property grid (078's PropertyGridControl.xaml).
[assembly: XmlnsDefinition("http://schemas.quaneniasoftware.com/winfx/xaml/propgrid", "QuaneniaSoftware.Windows.Controls.PropertyGrid")]
