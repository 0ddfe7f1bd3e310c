using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls.Charting;

namespace Telerik.Charting
{
    /// <summary>
    /// A point of a polar series: a value, plotted as the distance from the center, at an angle in degrees.
    /// </summary>
    public class PolarDataPoint : DataPoint
    {
        internal static readonly int ValuePropertyKey = PropertyKeys.Register(typeof(PolarDataPoint), "Value", ChartAreaInvalidateFlags.All);
        internal static readonly int AnglePropertyKey = PropertyKeys.Register(typeof(PolarDataPoint), "Angle", ChartAreaInvalidateFlags.All);

        private double? value;
        private double angle;

        public PolarDataPoint()
        {
            this.isEmpty = true;
        }

        public double? Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.SetValue(ValuePropertyKey, value);
            }
        }

        public double Angle
        {
            get
            {
                return this.angle;
            }
            set
            {
                this.SetValue(AnglePropertyKey, value);
            }
        }

        internal override void OnPropertyChanged(RadPropertyEventArgs e)
        {
            if (e.Key == ValuePropertyKey)
            {
                this.value = (double?)e.NewValue;
                this.isEmpty = CheckIsEmpty(this.value);
            }
            else if (e.Key == AnglePropertyKey)
            {
                this.angle = (double)e.NewValue;
            }

            base.OnPropertyChanged(e);
        }
    }

    /// <summary>
    /// The value axis of a polar chart: from the center (0, or the least value below it) out to the greatest value.
    /// </summary>
    internal class PolarAxisModel : NumericalAxisModel
    {
    }

    /// <summary>
    /// The angle axis of a polar chart in degrees: the whole circle, 0 to 360, a tick every <see cref="MajorStep"/>
    /// degrees.
    /// </summary>
    internal class NumericRadialAxisModel : AxisModel
    {
        private double majorStep = 30;

        public NumericRadialAxisModel()
        {
            this.UpdateTicks();
        }

        internal double MajorStep
        {
            get
            {
                return this.majorStep;
            }
            set
            {
                this.majorStep = value;
                this.UpdateTicks();
            }
        }

        /// <summary>
        /// The angle at the place (a share of the circle).
        /// </summary>
        internal override object GetValueAt(double normalizedPosition)
        {
            return normalizedPosition * 360;
        }

        /// <summary>
        /// The share of the circle up to the angle, taken round into one turn.
        /// </summary>
        internal override double GetNormalizedPosition(object value)
        {
            double angle;
            if (!NumericConverter.TryConvertToDouble(value, out angle))
            {
                return double.NaN;
            }

            angle %= 360;
            return (angle < 0 ? angle + 360 : angle) / 360;
        }

        private void UpdateTicks()
        {
            this.ticks.Clear();
            this.labels.Clear();
            double step = this.majorStep > 0 ? this.majorStep : 30;
            for (double angle = 0; angle < 360; angle += step)
            {
                this.ticks.Add(new AxisTickModel(angle, (decimal)(angle / 360)));
                this.labels.Add(new AxisLabelModel(angle, (decimal)(angle / 360)));
            }

            this.UpdateShownLabels();
        }

        /// <summary>
        /// The ticks and labels are made once, so they are made again with the new label settings.
        /// </summary>
        internal override void OnLabelSettingsChanged()
        {
            this.UpdateTicks();
        }
    }

    /// <summary>
    /// The model of a polar chart's area: the points lie around the center of the plot area, at the angle the radial
    /// axis gives (counted from <see cref="StartAngle"/>, counter-clockwise) and at the distance the polar axis gives
    /// (its range over the radius of the largest circle in the plot area).
    /// </summary>
    internal class PolarChartAreaModel : ChartAreaModel
    {
        internal AxisModel polarAxis;
        internal AxisModel radialAxis;

        private double startAngle;

        /// <summary>
        /// The angle, in degrees counter-clockwise from the right, where the radial axis begins.
        /// </summary>
        internal double StartAngle
        {
            get
            {
                return this.startAngle;
            }
            set
            {
                this.startAngle = value;
            }
        }

        /// <summary>
        /// The center of the plot area.
        /// </summary>
        internal RadPoint Center
        {
            get
            {
                return this.plotArea.layoutSlot.Center;
            }
        }

        /// <summary>
        /// The radius of the largest circle in the plot area.
        /// </summary>
        internal double Radius
        {
            get
            {
                RadRect plot = this.plotArea.layoutSlot;
                return Math.Max(0, Math.Min(plot.Width, plot.Height) / 2);
            }
        }

        /// <summary>
        /// The polar axis takes the range of the values of the series (with the center at 0 where no value lies
        /// below it); a categorical radial axis takes the categories of the radar series.
        /// </summary>
        internal override void UpdateAxes()
        {
            List<double> values = new List<double>();
            List<object> categories = new List<object>();
            foreach (ChartSeriesModel series in this.Series)
            {
                if (!series.IsVisible)
                {
                    continue;
                }

                foreach (DataPoint point in series.DataPointsInternal)
                {
                    PolarDataPoint polarPoint = point as PolarDataPoint;
                    CategoricalDataPoint radarPoint = point as CategoricalDataPoint;
                    if (radarPoint != null)
                    {
                        categories.Add(radarPoint.Category);
                    }

                    if (point.isEmpty)
                    {
                        continue;
                    }

                    if (polarPoint != null)
                    {
                        values.Add(polarPoint.Value.Value);
                    }
                    else if (radarPoint != null)
                    {
                        values.Add(radarPoint.Value.Value);
                    }
                }
            }

            NumericalAxisModel polar = this.polarAxis as NumericalAxisModel;
            if (polar != null && values.Count > 0)
            {
                polar.Update(Math.Min(0, values.Min()), values.Max());
            }

            CategoricalAxisModel radial = this.radialAxis as CategoricalAxisModel;
            if (radial != null)
            {
                radial.Update(categories);
            }
        }

        /// <summary>
        /// The place of the plot area that a value stands at, at an angle; NaN without a polar or a radial axis, or
        /// where an axis does not hold the value.
        /// </summary>
        internal RadPoint GetPoint(object value, object angle, AxisModel polar, AxisModel radial)
        {
            if (polar == null || radial == null)
            {
                return new RadPoint(double.NaN, double.NaN);
            }

            double distance = polar.GetNormalizedPosition(value) * this.Radius;
            double degrees = this.startAngle + radial.GetNormalizedPosition(angle) * 360;
            return RadMath.GetArcPoint(-degrees, this.Center, distance);
        }

        /// <summary>
        /// The values of the axes at a place of the plot area: the value of its distance from the center on the polar
        /// axis and the value of its angle on the radial axis; a missing axis gives no value.
        /// </summary>
        internal DataTuple ConvertPointToData(RadPoint point, AxisModel polar, AxisModel radial)
        {
            RadPoint center = this.Center;
            double dx = point.X - center.X;
            double dy = center.Y - point.Y;
            double radius = this.Radius;
            object value = polar == null || radius == 0 ? null : polar.GetValueAt(Math.Sqrt(dx * dx + dy * dy) / radius);

            double degrees = Math.Atan2(dy, dx) * 180 / Math.PI - this.startAngle;
            degrees %= 360;
            if (degrees < 0)
            {
                degrees += 360;
            }

            object angle = radial == null ? null : radial.GetValueAt(degrees / 360);
            return new DataTuple(value, angle);
        }

        /// <summary>
        /// The place of the plot area that the values of the polar (first) and the radial (second) axis stand for.
        /// </summary>
        internal RadPoint ConvertDataToPoint(DataTuple dataTuple, AxisModel polar, AxisModel radial)
        {
            return this.GetPoint(dataTuple.FirstValue, dataTuple.SecondValue, polar, radial);
        }
    }

    /// <summary>
    /// Base of the series models of a polar chart: the points are placed by the axes of the chart's area.
    /// </summary>
    public abstract class PolarSeriesModelBase<T> : ChartSeriesModel<T> where T : DataPoint
    {
        internal PolarChartAreaModel Area
        {
            get
            {
                ChartPlotAreaModel plotArea = this.parent as ChartPlotAreaModel;
                return plotArea == null ? null : plotArea.parent as PolarChartAreaModel;
            }
        }

        internal override void ArrangeDataPoints(RadRect rect)
        {
            PolarChartAreaModel area = this.Area;
            if (area == null || area.polarAxis == null || area.radialAxis == null)
            {
                return;
            }

            foreach (T point in this.DataPoints)
            {
                if (point.isEmpty)
                {
                    continue;
                }

                object value;
                object angle;
                this.GetValues(point, out value, out angle);
                double distance = area.polarAxis.GetNormalizedPosition(value);
                double position = area.radialAxis.GetNormalizedPosition(angle);
                point.isInPlotRange = distance >= 0 && distance <= 1 && !double.IsNaN(position);
                RadPoint place = area.GetPoint(value, angle, area.polarAxis, area.radialAxis);
                point.Arrange(new RadRect(place.X, place.Y, 0, 0), false);
            }
        }

        /// <summary>
        /// The value of the point on the polar axis and its angle on the radial axis.
        /// </summary>
        internal abstract void GetValues(T point, out object value, out object angle);
    }

    /// <summary>
    /// A polar series: each point's value at its angle.
    /// </summary>
    public class PolarSeriesModel : PolarSeriesModelBase<PolarDataPoint>
    {
        internal override void GetValues(PolarDataPoint point, out object value, out object angle)
        {
            value = point.Value.Value;
            angle = point.Angle;
        }
    }

    /// <summary>
    /// A radar series: each point's value on the spoke of its category.
    /// </summary>
    public class RadarSeriesModel : PolarSeriesModelBase<CategoricalDataPoint>
    {
        internal override void GetValues(CategoricalDataPoint point, out object value, out object angle)
        {
            value = point.Value.Value;
            angle = point.Category;
        }
    }

    /// <summary>
    /// Orders the points of a polar series by their angles (other points keep their order in the series).
    /// </summary>
    internal class AngleComparer : IComparer<DataPoint>
    {
        internal static readonly AngleComparer Instance = new AngleComparer();

        public int Compare(DataPoint x, DataPoint y)
        {
            PolarDataPoint first = x as PolarDataPoint;
            PolarDataPoint second = y as PolarDataPoint;
            if (first != null && second != null)
            {
                return first.Angle.CompareTo(second.Angle);
            }

            return x.CollectionIndex.CompareTo(y.CollectionIndex);
        }
    }
}
