using System;

namespace Telerik.Charting
{
    /// <summary>
    /// The arc a pie fills: where it starts (degrees, clockwise from the positive X axis), how far it sweeps and in
    /// which direction.
    /// </summary>
    public struct AngleRange : IEquatable<AngleRange>
    {
        private double startAngle;
        private double sweepAngle;
        private System.Windows.Media.SweepDirection sweepDirection;

        public AngleRange(double startAngle, double sweepAngle)
            : this(startAngle, sweepAngle, System.Windows.Media.SweepDirection.Clockwise)
        {
        }

        public AngleRange(double startAngle, double sweepAngle, System.Windows.Media.SweepDirection sweepDirection)
        {
            this.startAngle = startAngle;
            this.sweepAngle = sweepAngle;
            this.sweepDirection = sweepDirection;
        }

        public double StartAngle
        {
            get { return this.startAngle; }
            set { this.startAngle = value; }
        }

        public double SweepAngle
        {
            get { return this.sweepAngle; }
            set { this.sweepAngle = value; }
        }

        public System.Windows.Media.SweepDirection SweepDirection
        {
            get { return this.sweepDirection; }
            set { this.sweepDirection = value; }
        }

        public static bool operator ==(AngleRange range1, AngleRange range2)
        {
            return range1.Equals(range2);
        }

        public static bool operator !=(AngleRange range1, AngleRange range2)
        {
            return !range1.Equals(range2);
        }

        public bool Equals(AngleRange other)
        {
            return this.startAngle == other.startAngle && this.sweepAngle == other.sweepAngle && this.sweepDirection == other.sweepDirection;
        }

        public override bool Equals(object obj)
        {
            return obj is AngleRange && this.Equals((AngleRange)obj);
        }

        public override int GetHashCode()
        {
            return this.startAngle.GetHashCode() ^ this.sweepAngle.GetHashCode() ^ this.sweepDirection.GetHashCode();
        }
    }

    /// <summary>
    /// A slice of a pie: its share of the total, the arc it takes and how far it is pulled out of the pie (a part of
    /// the radius).
    /// </summary>
    public class PieDataPoint : SingleValueDataPoint
    {
        internal double normalizedValue;
        internal double startAngle;
        internal double sweepAngle;

        private double offsetFromCenter;

        /// <summary>
        /// The share of the slice in the total of the pie's values.
        /// </summary>
        public double Percent
        {
            get
            {
                return this.normalizedValue * 100;
            }
        }

        /// <summary>
        /// The angle the slice sweeps; negative for a pie that sweeps counterclockwise.
        /// </summary>
        public double SweepAngle
        {
            get
            {
                return this.sweepAngle;
            }
        }

        /// <summary>
        /// How far the slice is pulled out of the pie, as a part of the radius.
        /// </summary>
        public double OffsetFromCenter
        {
            get
            {
                return this.offsetFromCenter;
            }
            set
            {
                this.offsetFromCenter = value;
            }
        }

        /// <summary>
        /// The share of the total, in the format of the series (a whole percentage unless set otherwise).
        /// </summary>
        internal override object GetDefaultLabel()
        {
            PieSeriesModel series = this.parent as PieSeriesModel;
            return this.normalizedValue.ToString(series != null ? series.LabelFormat : "p0");
        }
    }

    /// <summary>
    /// The model of a pie: the slices share the angle range by the size of their values.
    /// </summary>
    public class PieSeriesModel : ChartSeriesModel<PieDataPoint>
    {
        public PieSeriesModel()
        {
            this.Range = new AngleRange(0, 360);
            this.LabelFormat = "p0";
        }

        public AngleRange Range { get; set; }

        /// <summary>
        /// The format of the default labels of the slices (their share of the total).
        /// </summary>
        public string LabelFormat { get; set; }

        /// <summary>
        /// The largest offset of a slice from the centre.
        /// </summary>
        internal double MaxOffsetFromCenter
        {
            get
            {
                double max = 0;
                foreach (PieDataPoint point in this.DataPoints)
                {
                    max = Math.Max(max, point.OffsetFromCenter);
                }

                return max;
            }
        }

        /// <summary>
        /// Each slice takes the share of the range that its value (taken as a size) has in the total; the slices
        /// follow each other from the start of the range. Empty points take no share.
        /// </summary>
        internal override void ArrangeDataPoints(RadRect rect)
        {
            double total = 0;
            foreach (PieDataPoint point in this.DataPoints)
            {
                if (!point.isEmpty)
                {
                    total += Math.Abs(point.Value.Value);
                }
            }

            double direction = this.Range.SweepDirection == System.Windows.Media.SweepDirection.Counterclockwise ? -1 : 1;
            double angle = this.Range.StartAngle;
            foreach (PieDataPoint point in this.DataPoints)
            {
                point.normalizedValue = point.isEmpty || total == 0 ? 0 : Math.Abs(point.Value.Value) / total;
                point.startAngle = angle;
                point.sweepAngle = direction * point.normalizedValue * this.Range.SweepAngle;
                angle += point.sweepAngle;
            }
        }
    }
}
