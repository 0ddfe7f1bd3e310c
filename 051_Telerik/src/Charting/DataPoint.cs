using System;
using System.Collections.Generic;
using Telerik.Windows.Controls.Charting;

namespace Telerik.Charting
{
    /// <summary>
    /// A data point of a chart series.
    /// </summary>
    public abstract class DataPoint : ChartNode, IDataPoint
    {
        internal static readonly int LabelPropertyKey = PropertyKeys.Register(typeof(DataPoint), "Label");
        internal static readonly int IsSelectedPropertyKey = PropertyKeys.Register(typeof(DataPoint), "IsSelected");

        internal object label;
        internal bool isEmpty;
        internal bool isSelected;
        internal object dataItem;
        internal bool isInPlotRange = true;

        /// <summary>
        /// The item the point stands for.
        /// </summary>
        public object DataItem
        {
            get
            {
                return this.dataItem;
            }
            set
            {
                this.dataItem = value;
            }
        }

        /// <summary>
        /// True while the point is selected; the series control hears of each change.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }
            set
            {
                this.SetValue(IsSelectedPropertyKey, value);
            }
        }

        /// <summary>
        /// The area of the chart whose plot area holds the point's series.
        /// </summary>
        internal ChartAreaModel chartArea
        {
            get
            {
                ChartNode plotArea = this.parent == null ? null : this.parent.parent;
                return plotArea == null ? null : plotArea.parent as ChartAreaModel;
            }
        }

        /// <summary>
        /// The control of the series the point belongs to.
        /// </summary>
        internal IChartElementPresenter Presenter
        {
            get
            {
                ChartElement series = this.parent as ChartElement;
                return series == null ? null : series.presenter;
            }
        }

        /// <summary>
        /// False when the layout puts the point outside the ranges of its axes.
        /// </summary>
        internal bool IsInPlotRange
        {
            get
            {
                return this.isInPlotRange;
            }
        }

        /// <summary>
        /// The middle of the point's slot.
        /// </summary>
        internal System.Windows.Point Center()
        {
            RadPoint center = this.layoutSlot.Center;
            return new System.Windows.Point(center.X, center.Y);
        }

        /// <summary>
        /// The place of the point among the points of its series; -1 while it has no series.
        /// </summary>
        internal int CollectionIndex
        {
            get
            {
                ChartSeriesModel series = this.parent as ChartSeriesModel;
                IList<DataPoint> points = series == null ? null : series.DataPointsInternal as IList<DataPoint>;
                return points == null ? -1 : points.IndexOf(this);
            }
        }

        /// <summary>
        /// The label of the point; with none set, its default label.
        /// </summary>
        public object Label
        {
            get
            {
                return this.label ?? this.GetDefaultLabel();
            }
            set
            {
                this.SetValue(LabelPropertyKey, value);
            }
        }

        /// <summary>
        /// True when the point has no value to plot.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return this.isEmpty;
            }
        }

        internal static bool CheckIsEmpty(double? value)
        {
            return !value.HasValue || double.IsNaN(value.Value);
        }

        internal override void OnPropertyChanged(RadPropertyEventArgs e)
        {
            if (e.Key == LabelPropertyKey)
            {
                this.label = e.NewValue;
            }
            else if (e.Key == IsSelectedPropertyKey)
            {
                this.isSelected = (bool)e.NewValue;
                ChartSeriesModel series = this.parent as ChartSeriesModel;
                if (series != null && series.Presenter != null)
                {
                    series.Presenter.OnDataPointIsSelectedChanged(this);
                }
            }

            base.OnPropertyChanged(e);
        }

        internal virtual object GetTooltipValue()
        {
            return null;
        }

        /// <summary>
        /// True when the point lies on the positive side of its series' origin (a bar that grows up or right).
        /// </summary>
        internal virtual bool IsPositiveAgainstSeriesOrigin()
        {
            return true;
        }

        internal virtual object GetDefaultLabel()
        {
            return null;
        }
    }

    /// <summary>
    /// A point with one value.
    /// </summary>
    public class SingleValueDataPoint : DataPoint
    {
        internal static readonly int ValuePropertyKey = PropertyKeys.Register(typeof(SingleValueDataPoint), "Value", ChartAreaInvalidateFlags.All);

        private double? value;

        public SingleValueDataPoint()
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

        internal override void OnPropertyChanged(RadPropertyEventArgs e)
        {
            if (e.Key == ValuePropertyKey)
            {
                this.value = (double?)e.NewValue;
                this.isEmpty = CheckIsEmpty(this.value);
            }

            base.OnPropertyChanged(e);
        }

        internal override object GetDefaultLabel()
        {
            return this.value;
        }
    }

    /// <summary>
    /// A point plotted against a category.
    /// </summary>
    public abstract class CategoricalDataPointBase : DataPoint
    {
        internal static readonly int CategoryPropertyKey = PropertyKeys.Register(typeof(CategoricalDataPointBase), "Category", ChartAreaInvalidateFlags.All);

        internal CategoricalAxisPlotInfo categoricalPlot;

        private object category;

        public object Category
        {
            get
            {
                return this.category;
            }
            set
            {
                this.SetValue(CategoryPropertyKey, value);
            }
        }

        internal override void OnPropertyChanged(RadPropertyEventArgs e)
        {
            if (e.Key == CategoryPropertyKey)
            {
                this.category = e.NewValue;
            }

            base.OnPropertyChanged(e);
        }

        internal object GetDisplayCategoryForTooltip()
        {
            return this.category;
        }
    }

    /// <summary>
    /// A point with one value against a category.
    /// </summary>
    public class CategoricalDataPoint : CategoricalDataPointBase
    {
        internal static readonly int ValuePropertyKey = PropertyKeys.Register(typeof(CategoricalDataPoint), "Value", ChartAreaInvalidateFlags.All);

        internal NumericalAxisPlotInfo numericalPlot;

        private double? value;

        public CategoricalDataPoint()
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

        internal override void OnPropertyChanged(RadPropertyEventArgs e)
        {
            if (e.Key == ValuePropertyKey)
            {
                this.value = (double?)e.NewValue;
                this.isEmpty = CheckIsEmpty(this.value);
            }

            base.OnPropertyChanged(e);
        }

        internal override object GetDefaultLabel()
        {
            return this.value;
        }

        /// <summary>
        /// A value below zero, the origin of the value axis, lies on the negative side.
        /// </summary>
        internal override bool IsPositiveAgainstSeriesOrigin()
        {
            return !this.value.HasValue || this.value.Value >= 0;
        }
    }

    /// <summary>
    /// A point with an X and a Y value.
    /// </summary>
    public class ScatterDataPoint : DataPoint
    {
        internal static readonly int XValuePropertyKey = PropertyKeys.Register(typeof(ScatterDataPoint), "XValue", ChartAreaInvalidateFlags.All);
        internal static readonly int YValuePropertyKey = PropertyKeys.Register(typeof(ScatterDataPoint), "YValue", ChartAreaInvalidateFlags.All);

        internal NumericalAxisPlotInfo xPlot;
        internal NumericalAxisPlotInfo yPlot;

        private double? xValue;
        private double? yValue;

        public ScatterDataPoint()
        {
            this.isEmpty = true;
        }

        public double? XValue
        {
            get
            {
                return this.xValue;
            }
            set
            {
                this.SetValue(XValuePropertyKey, value);
            }
        }

        public double? YValue
        {
            get
            {
                return this.yValue;
            }
            set
            {
                this.SetValue(YValuePropertyKey, value);
            }
        }

        internal override void OnPropertyChanged(RadPropertyEventArgs e)
        {
            if (e.Key == XValuePropertyKey)
            {
                this.xValue = (double?)e.NewValue;
            }
            else if (e.Key == YValuePropertyKey)
            {
                this.yValue = (double?)e.NewValue;
            }

            if (e.Key == XValuePropertyKey || e.Key == YValuePropertyKey)
            {
                this.isEmpty = CheckIsEmpty(this.xValue) || CheckIsEmpty(this.yValue);
            }

            base.OnPropertyChanged(e);
        }
    }
}
