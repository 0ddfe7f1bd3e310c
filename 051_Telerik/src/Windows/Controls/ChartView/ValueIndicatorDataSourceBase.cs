/*
 * Declares no members; it only adds a shared type over CategoricalSeriesDataSource.
 */
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    internal abstract class ValueIndicatorDataSourceBase : CategoricalSeriesDataSource
    {
    }
}
