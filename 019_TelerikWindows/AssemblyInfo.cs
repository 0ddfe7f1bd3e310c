using System.Windows.Markup;

// The IDE's XAML names the window, tab, tree, menu and tile controls with the suite's presentation namespace.
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]
