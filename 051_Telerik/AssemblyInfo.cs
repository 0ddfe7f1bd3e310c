using System.Runtime.CompilerServices;
using System.Windows.Markup;

// The tests drive the charting engine's internal axis models.
[assembly: InternalsVisibleTo("Telerik.Windows.Controls.Chart.Tests")]
// The views name the chart (RadCartesianChart) in the suite's XAML namespace, as the grid view (part 060) maps its own.
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]
