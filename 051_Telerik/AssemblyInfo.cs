using System.Runtime.CompilerServices;

// The tests drive the charting engine's internal axis models.
[assembly: InternalsVisibleTo("Telerik.Windows.Controls.Chart.Tests")]
