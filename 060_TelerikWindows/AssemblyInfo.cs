using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Markup;

// The grid's tests call its internal search and selection helpers.
[assembly: InternalsVisibleTo("Telerik.Windows.Controls.GridView.Tests")]
// The IDE's XAML names the grid and its columns with the suite's presentation namespace.
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.GridView")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.TreeListView")]
// The grid's default styles are in Themes/generic.xaml.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
