using System.Windows;
using System.Windows.Markup;

// The IDE's XAML names the ribbon window, tabs, groups and buttons with the suite's presentation namespace.
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

// The ribbon's default styles are in this assembly, as themes/generic.xaml.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
