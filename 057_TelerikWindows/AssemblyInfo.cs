using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Markup;

// The grid calls internals of the input controls (its combo box column types into the editor).
[assembly: InternalsVisibleTo("Telerik.Windows.Controls.GridView")]

// The IDE's XAML names the input controls with the suite's presentation namespace.
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

// The default styles of the controls that set their own default style key: themes/generic.xaml.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
