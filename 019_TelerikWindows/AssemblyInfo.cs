using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Markup;

// The IDE's XAML names the window, tab, tree, menu and tile controls with the suite's presentation namespace.
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

// The ribbon's backstage is a tab control and overrides its internal members.
[assembly: InternalsVisibleTo("Telerik.Windows.Controls.RibbonView.2017.3.1116.1145")]

// The tests read the radial menu's segment layout.
[assembly: InternalsVisibleTo("Telerik.Windows.Controls.Navigation.Tests")]

// The default styles of the controls that set their own default style key: themes/generic.xaml.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
