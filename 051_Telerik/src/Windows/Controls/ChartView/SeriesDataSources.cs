using System.Windows;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Base of the series data sources here: a plain number, array, size or point gives a point nothing unless the
    /// source takes it; a binding set anew binds the items again.
    /// </summary>
    internal abstract class SeriesDataSourceBase : ChartSeriesDataSource
    {
        protected override void ProcessDouble(IDataPoint point, double? value)
        {
        }

        protected override void ProcessDoubleArray(IDataPoint point, double[] values)
        {
        }

        protected override void ProcessNullableDoubleArray(IDataPoint point, double?[] values)
        {
        }

        protected override void ProcessSize(IDataPoint point, Size size)
        {
        }

        protected override void ProcessPoint(IDataPoint dataPoint, Point point)
        {
        }

        protected void SetBinding(ref DataPointBinding field, DataPointBinding value)
        {
            if (field != value)
            {
                field = value;
                this.OnBindingChanged();
            }
        }
    }

    /// <summary>
    /// Binds the items of a categorical series to points: each item's category through <see cref="CategoryBinding"/>.
    /// </summary>
    internal abstract class CategoricalSeriesDataSourceBase : SeriesDataSourceBase
    {
        private DataPointBinding categoryBinding;

        public DataPointBinding CategoryBinding
        {
            get { return this.categoryBinding; }
            set { this.SetBinding(ref this.categoryBinding, value); }
        }

        protected override void InitializeBinding(DataPointBindingEntry binding)
        {
            if (this.categoryBinding != null)
            {
                ((CategoricalDataPointBase)binding.DataPoint).Category = this.categoryBinding.GetValue(binding.DataItem);
            }
        }
    }

    /// <summary>
    /// Binds the items of a categorical series to category-value points; a plain number is a point's value.
    /// </summary>
    internal class CategoricalSeriesDataSource : CategoricalSeriesDataSourceBase
    {
        private DataPointBinding valueBinding;

        public DataPointBinding ValueBinding
        {
            get { return this.valueBinding; }
            set { this.SetBinding(ref this.valueBinding, value); }
        }

        protected override IDataPoint CreateDataPoint()
        {
            return new CategoricalDataPoint();
        }

        protected override void InitializeBinding(DataPointBindingEntry binding)
        {
            if (this.valueBinding != null)
            {
                double? value;
                NumericConverter.TryConvertToNullableDouble(this.valueBinding.GetValue(binding.DataItem), out value);
                ((CategoricalDataPoint)binding.DataPoint).Value = value;
            }

            base.InitializeBinding(binding);
        }

        protected override void ProcessDouble(IDataPoint point, double? value)
        {
            ((CategoricalDataPoint)point).Value = value;
        }
    }

    /// <summary>
    /// Binds the items of a polar series to points with a value and an angle; a plain number is a point's value.
    /// </summary>
    internal class PolarSeriesDataSource : SeriesDataSourceBase
    {
        private DataPointBinding valueBinding;
        private DataPointBinding angleBinding;

        public DataPointBinding ValueBinding
        {
            get { return this.valueBinding; }
            set { this.SetBinding(ref this.valueBinding, value); }
        }

        public DataPointBinding AngleBinding
        {
            get { return this.angleBinding; }
            set { this.SetBinding(ref this.angleBinding, value); }
        }

        protected override IDataPoint CreateDataPoint()
        {
            return new PolarDataPoint();
        }

        protected override void InitializeBinding(DataPointBindingEntry binding)
        {
            PolarDataPoint point = (PolarDataPoint)binding.DataPoint;
            if (this.valueBinding != null)
            {
                double? value;
                NumericConverter.TryConvertToNullableDouble(this.valueBinding.GetValue(binding.DataItem), out value);
                point.Value = value;
            }

            double angle;
            if (this.angleBinding != null && NumericConverter.TryConvertToDouble(this.angleBinding.GetValue(binding.DataItem), out angle))
            {
                point.Angle = angle;
            }
        }

        protected override void ProcessDouble(IDataPoint point, double? value)
        {
            ((PolarDataPoint)point).Value = value;
        }
    }

    /// <summary>
    /// Binds the items of a bar series to category-value points.
    /// </summary>
    internal class BarSeriesDataSource : CategoricalSeriesDataSource
    {
    }

    /// <summary>
    /// Binds the items of a range series to points spanning a low and a high value.
    /// </summary>
    internal class RangeSeriesBaseDataSource : CategoricalSeriesDataSourceBase
    {
        private DataPointBinding lowBinding;
        private DataPointBinding highBinding;

        public DataPointBinding LowBinding
        {
            get { return this.lowBinding; }
            set { this.SetBinding(ref this.lowBinding, value); }
        }

        public DataPointBinding HighBinding
        {
            get { return this.highBinding; }
            set { this.SetBinding(ref this.highBinding, value); }
        }

        protected override IDataPoint CreateDataPoint()
        {
            return new RangeDataPoint();
        }

        protected override void InitializeBinding(DataPointBindingEntry binding)
        {
            RangeDataPoint point = (RangeDataPoint)binding.DataPoint;
            double? value;
            if (this.lowBinding != null)
            {
                NumericConverter.TryConvertToNullableDouble(this.lowBinding.GetValue(binding.DataItem), out value);
                point.Low = value;
            }

            if (this.highBinding != null)
            {
                NumericConverter.TryConvertToNullableDouble(this.highBinding.GetValue(binding.DataItem), out value);
                point.High = value;
            }

            base.InitializeBinding(binding);
        }
    }

    /// <summary>
    /// Binds the items of a financial series to points with a high, a low, an open and a close value.
    /// </summary>
    internal class OhlcSeriesDataSource : CategoricalSeriesDataSourceBase
    {
        private DataPointBinding highBinding;
        private DataPointBinding lowBinding;
        private DataPointBinding openBinding;
        private DataPointBinding closeBinding;

        public DataPointBinding HighBinding
        {
            get { return this.highBinding; }
            set { this.SetBinding(ref this.highBinding, value); }
        }

        public DataPointBinding LowBinding
        {
            get { return this.lowBinding; }
            set { this.SetBinding(ref this.lowBinding, value); }
        }

        public DataPointBinding OpenBinding
        {
            get { return this.openBinding; }
            set { this.SetBinding(ref this.openBinding, value); }
        }

        public DataPointBinding CloseBinding
        {
            get { return this.closeBinding; }
            set { this.SetBinding(ref this.closeBinding, value); }
        }

        protected override IDataPoint CreateDataPoint()
        {
            return new OhlcDataPoint();
        }

        protected override void InitializeBinding(DataPointBindingEntry binding)
        {
            OhlcDataPoint point = (OhlcDataPoint)binding.DataPoint;
            double value;
            if (this.highBinding != null && NumericConverter.TryConvertToDouble(this.highBinding.GetValue(binding.DataItem), out value))
            {
                point.High = value;
            }

            if (this.lowBinding != null && NumericConverter.TryConvertToDouble(this.lowBinding.GetValue(binding.DataItem), out value))
            {
                point.Low = value;
            }

            if (this.openBinding != null && NumericConverter.TryConvertToDouble(this.openBinding.GetValue(binding.DataItem), out value))
            {
                point.Open = value;
            }

            if (this.closeBinding != null && NumericConverter.TryConvertToDouble(this.closeBinding.GetValue(binding.DataItem), out value))
            {
                point.Close = value;
            }

            base.InitializeBinding(binding);
        }
    }

    /// <summary>
    /// Binds the items of a one-value series (funnel, pie) to points; a plain number is a point's value.
    /// </summary>
    internal abstract class SingleValuePointDataSource : SeriesDataSourceBase
    {
        private DataPointBinding valueBinding;

        public DataPointBinding ValueBinding
        {
            get { return this.valueBinding; }
            set { this.SetBinding(ref this.valueBinding, value); }
        }

        protected override void InitializeBinding(DataPointBindingEntry binding)
        {
            if (this.valueBinding != null)
            {
                double? value;
                NumericConverter.TryConvertToNullableDouble(this.valueBinding.GetValue(binding.DataItem), out value);
                ((SingleValueDataPoint)binding.DataPoint).Value = value;
            }
        }

        protected override void ProcessDouble(IDataPoint point, double? value)
        {
            ((SingleValueDataPoint)point).Value = value;
        }
    }

    /// <summary>
    /// Binds the items of a scatter series to X-Y points; a Point, or an array of X and Y, is taken as it is.
    /// </summary>
    internal class ScatterSeriesDataSource : SeriesDataSourceBase
    {
        private DataPointBinding xValueBinding;
        private DataPointBinding yValueBinding;

        public DataPointBinding XValueBinding
        {
            get { return this.xValueBinding; }
            set { this.SetBinding(ref this.xValueBinding, value); }
        }

        public DataPointBinding YValueBinding
        {
            get { return this.yValueBinding; }
            set { this.SetBinding(ref this.yValueBinding, value); }
        }

        protected override IDataPoint CreateDataPoint()
        {
            return new ScatterDataPoint();
        }

        protected override void InitializeBinding(DataPointBindingEntry binding)
        {
            ScatterDataPoint point = (ScatterDataPoint)binding.DataPoint;
            double? value;
            if (this.xValueBinding != null)
            {
                NumericConverter.TryConvertToNullableDouble(this.xValueBinding.GetValue(binding.DataItem), out value);
                point.XValue = value;
            }

            if (this.yValueBinding != null)
            {
                NumericConverter.TryConvertToNullableDouble(this.yValueBinding.GetValue(binding.DataItem), out value);
                point.YValue = value;
            }
        }

        protected override void ProcessDoubleArray(IDataPoint point, double[] values)
        {
            ScatterDataPoint scatterPoint = (ScatterDataPoint)point;
            if (values.Length > 1)
            {
                scatterPoint.XValue = values[0];
                scatterPoint.YValue = values[1];
            }
        }

        protected override void ProcessNullableDoubleArray(IDataPoint point, double?[] values)
        {
            ScatterDataPoint scatterPoint = (ScatterDataPoint)point;
            if (values.Length > 1)
            {
                scatterPoint.XValue = values[0];
                scatterPoint.YValue = values[1];
            }
        }

        protected override void ProcessPoint(IDataPoint dataPoint, Point point)
        {
            ScatterDataPoint scatterPoint = (ScatterDataPoint)dataPoint;
            scatterPoint.XValue = point.X;
            scatterPoint.YValue = point.Y;
        }
    }
}
