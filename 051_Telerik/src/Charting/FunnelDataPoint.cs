using System.Windows;
using Telerik.Windows.Controls.Charting;
using System.Collections.ObjectModel;

namespace Telerik.Charting
{
    /// <summary>
    /// Represents a <see cref="T:DataPoint"/> derived class that is used in a <see cref="T:FunnelSeriesModel"/>.
    /// </summary>
	public class FunnelDataPoint : SingleValueDataPoint
	{
        /// <summary>
        /// Share of the total, exposed as ValueToTotalRatio and formatted by the default label.
        /// </summary>
        internal double normalizedValue;

        /// <summary>
        /// Trapezoid corners in visual space, wrapped by Points.
        /// </summary>
        internal System.Windows.Point[] points;

        private ReadOnlyCollection<Point> readOnlyPoints;

        /// <summary>
        /// Creates a new instance of the <see cref="T:FunnelDataPoint"/> class.
        /// </summary>
		public FunnelDataPoint()
		{
		}

        /// <summary>
        /// Gets the trapezoid points of a FunnelDataPoint that are in visual space.
        /// </summary>
        public ReadOnlyCollection<Point> Points
        {
            get
            {
                if (this.readOnlyPoints == null)
                {
                    // A new wrapper is built on each call; it does not copy the array and throws
                    // ArgumentNullException if points is null.
                    return new ReadOnlyCollection<Point>(this.points);
                }

                return this.readOnlyPoints;
            }
        }

        /// <summary>
        /// Returns a value that is the FunnelDataPoint.Value divided by the sum of all visible values.
        /// </summary>
        public double ValueToTotalRatio
        {
            get
            {
                return this.normalizedValue;
            }
        }

        /// <summary>
        /// Returns a value that is the FunnelDataPoint.Value divided by the first FunnelDataPoint.Value.
        /// </summary>
        public double ValueToFirstRatio
        {
            get
            {
                FunnelSeriesModel series = this.parent as FunnelSeriesModel;
                // NaN when the parent is not a funnel series, when this value or the first value
                // is missing, or when there are no points.
                if (series != null && 
                    this.Value.HasValue &&
                    series.DataPoints.Count > 0 && 
                    series.DataPoints[0].Value.HasValue)
                    {
                        // For example, 30 against a first value of 120 gives 0.25; a first value
                        // of zero gives infinity.
                        return this.Value.Value / series.DataPoints[0].Value.Value;
                    }

                return double.NaN;
            }
        }

        internal override object GetDefaultLabel()
        {
            string labelFormat;
            FunnelSeriesModel series = this.parent as FunnelSeriesModel;
            if (series != null)
            {
                labelFormat = series.labelFormat;
            }
            else
            {
                // "p0" shows the ratio as a whole percentage, e.g. 0.256 as 26 with a
                // culture-specific percent sign.
                labelFormat = "p0";
            }

            return this.normalizedValue.ToString(labelFormat);
        }
	}
}
