using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Markup;

// The suite's other assemblies name the license provider and call internals of this one.
[assembly: InternalsVisibleTo("Telerik.Windows.Controls.Input")]
[assembly: InternalsVisibleTo("Telerik.Windows.Controls.Data")]
[assembly: InternalsVisibleTo("Telerik.Windows.Controls.Navigation")]
[assembly: InternalsVisibleTo("Telerik.Windows.Controls.Chart")]
[assembly: InternalsVisibleTo("Telerik.Windows.Controls.ScheduleView")]
[assembly: InternalsVisibleTo("Telerik.Windows.Controls.DataVisualization")]
[assembly: InternalsVisibleTo("Telerik.Windows.Controls.RibbonView.2017.3.1116.1145")]
[assembly: InternalsVisibleTo("Telerik.Windows.Controls.GridView")]
[assembly: InternalsVisibleTo("Telerik.Windows.Documents")]
[assembly: InternalsVisibleTo("Telerik.Windows.Controls.Tests")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

// The default styles of the controls that set their own default style key: themes/generic.xaml.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
