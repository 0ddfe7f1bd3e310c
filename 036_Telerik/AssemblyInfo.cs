using System.Runtime.CompilerServices;

// The suite's control assemblies use the data layer's internal helpers.
[assembly: InternalsVisibleTo("Telerik.Windows.Controls")]
[assembly: InternalsVisibleTo("Telerik.Windows.Controls.Input")]
[assembly: InternalsVisibleTo("Telerik.Windows.Controls.Data")]
[assembly: InternalsVisibleTo("Telerik.Windows.Controls.GridView")]
[assembly: InternalsVisibleTo("Telerik.Windows.Controls.Chart")]
[assembly: InternalsVisibleTo("Telerik.Windows.Controls.DataVisualization")]
[assembly: InternalsVisibleTo("Telerik.Windows.Data.Tests")]
