/*
 * Holds one computed axis range: its bounds, the major step between ticks and an estimated label
 * count, all fixed at construction in readonly fields.
 */
namespace Telerik.Charting
{
    internal class AxisRange3D
    {
        internal readonly double Minimum;
        internal readonly double Maximum;
        internal readonly double MajorStep;
        internal readonly int EstimatedLabelsCount;

        internal AxisRange3D(double minimum, double maximum,  double majorStep, int estimatedLabelsCount)
        {
            this.Minimum = minimum;
            this.Maximum = maximum;
            this.MajorStep = majorStep;

            this.EstimatedLabelsCount = estimatedLabelsCount;
        }
    }
}
