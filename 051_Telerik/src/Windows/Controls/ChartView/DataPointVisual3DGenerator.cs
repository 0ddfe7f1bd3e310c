/*
 * Base with virtual hooks for creating and preparing a 3D visual for a data point; as written,
 * GetVisual yields null and PrepareVisual does nothing.
 */
using System.Windows.Media.Media3D;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    internal class DataPointVisual3DGenerator
    {
        internal virtual Visual3D GetVisual(DataPointVisual3DGeneratorContext context)
        {
            return null;
        }

        internal virtual void PrepareVisual(Visual3D visual, DataPointVisual3DGeneratorContext context)
        {
        }
    }
}
