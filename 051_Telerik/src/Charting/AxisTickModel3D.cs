/*
 * Holds one axis tick: its value, normalized position along the axis, screen start and end points,
 * and virtual index. It also has an optional label, which is attached after construction because
 * the constructor leaves it null.
 */
using System.Windows;

namespace Telerik.Charting
{
    internal class AxisTickModel3D
    {
        internal object value;
        internal double normalizedPosition;
        internal RadPoint startPoint;
        internal RadPoint endPoint;
        internal int virtualIndex;
        internal AxisLabelModel3D label;

        public AxisTickModel3D(object value, double normalizedValue, RadPoint startPoint, RadPoint endPoint, int virtualIndex)
        {
            this.value = value;
            this.normalizedPosition = normalizedValue;
            this.startPoint = startPoint;
            this.endPoint = endPoint;
            this.virtualIndex = virtualIndex;
        }
    }
}
