/*
 * Carries the 3D data point handed to the visual generator's methods; the point is set once in the
 * constructor and cannot be changed from outside.
 */
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    internal class DataPointVisual3DGeneratorContext
    {
        internal DataPointVisual3DGeneratorContext(DataPoint3D dataPoint)
        {
            this.DataPoint = dataPoint;
        }

        public DataPoint3D DataPoint { get; private set; }
    }
}
