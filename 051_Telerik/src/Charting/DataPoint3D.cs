/*
 * Base data point for 3D series: holds the bound data item, the presenter showing it and one plot
 * info per axis. LayoutSlot is computed lazily from the three plot infos and cached until any plot
 * info changes or the data item changes. Value changes reported through OnPropertyChanged clear
 * the matching axis plot info before PropertyChanged is raised. Derived classes supply per-axis
 * values and tooltip text.
 */
using System;
using System.ComponentModel;

namespace Telerik.Charting
{
    /// <summary>
    /// Represents an individual data-point.
    /// </summary>
    public abstract class DataPoint3D : IDataPoint, INotifyPropertyChanged
    {
        #region Member Fields

        internal const string XValuePropertyName = "XValue";
        internal const string YValuePropertyName = "YValue";
        internal const string ZValuePropertyName = "ZValue";
        internal const string DataItemPropertyName = "DataItem";

        /// <summary>
        /// Positions and lengths on each axis; null until assigned, and read directly by the
        /// location and size helpers below.
        /// </summary>
        private AxisPlotInfo3D xAxisPlotInfo;
        private AxisPlotInfo3D yAxisPlotInfo;
        private AxisPlotInfo3D zAxisPlotInfo;

        private object dataItem;
        private object presenter;
        /// <summary>
        /// Cached layout slot; null means it must be recomputed on the next LayoutSlot read.
        /// </summary>
        private RadRect3D? layoutSlot;

        #endregion

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        /// <exclude/>
        public event PropertyChangedEventHandler PropertyChanged;

        #region Properties

        /// <summary>
        /// Gets the data-item.
        /// Implemented from IDataPoint interface.
        /// </summary>
        object IDataPoint.DataItem
        {
            // Unlike the public read-only DataItem, this interface setter can change the item, and
            // doing so clears all plot infos through OnPropertyChanged.
            get
            {
                return this.dataItem;
            }
            set
            {
                if (this.dataItem != value)
                {
                    this.dataItem = value;
                    this.OnPropertyChanged(DataItemPropertyName);
                }
            }
        }

        /// <summary>
        /// Gets the data-item.
        /// </summary>
        /// <value>The data item.</value>
        public object DataItem
        {
            get
            {
                return this.dataItem;
            }
        }

        /// <summary>
        /// Gets the presenter that displays the data point.
        /// </summary>
        /// <value>The presenter.</value>
        public object Presenter
        {
            get
            {
                return this.presenter;
            }
            // A point can have only one presenter at a time: set null first to detach before
            // attaching another, or the guard throws. This raises PropertyChanged directly, so
            // plot infos are left intact.
            internal set
            {
                if (this.presenter != value)
                {
                    this.ThrowIfAttachingToMoreThanOnePresenter(value);

                    this.presenter = value;
                    this.RaisePropertyChanged("Presenter");
                }
            }
        }

        /// <summary>
        /// Gets the area in which this data point is rendered.
        /// </summary>
        /// <value>The layout slot.</value>
        public RadRect3D LayoutSlot
        {
            // Computed once and cached; reads after any plot info setter or data item change
            // recompute it.
            get
            {
                if (!this.layoutSlot.HasValue)
                {
                    RadPoint3D unsafeDataPointLocation = GetUnsafeDataPointLocation(this);
                    RadSize3D unsafeDataPointSize = GetUnsafeDataPointSize(this);
                    this.layoutSlot = new RadRect3D(unsafeDataPointLocation, unsafeDataPointSize);
                }

                return this.layoutSlot.Value;
            }
        }

        internal AxisPlotInfo3D XAxisPlotInfo
        {
            get
            {
                return this.xAxisPlotInfo;
            }
            // Assigning a different info discards the cached layout slot; assigning the same
            // reference keeps it.
            set
            {
                if (this.xAxisPlotInfo != value)
                {
                    this.xAxisPlotInfo = value;
                    this.ResetLayoutSlot();
                }
            }
        }

        internal AxisPlotInfo3D YAxisPlotInfo
        {
            get
            {
                return this.yAxisPlotInfo;
            }
            set
            {
                if (this.yAxisPlotInfo != value)
                {
                    this.yAxisPlotInfo = value;
                    this.ResetLayoutSlot();
                }
            }
        }

        internal AxisPlotInfo3D ZAxisPlotInfo
        {
            get
            {
                return this.zAxisPlotInfo;
            }
            set
            {
                if (this.zAxisPlotInfo != value)
                {
                    this.zAxisPlotInfo = value;
                    this.ResetLayoutSlot();
                }
            }
        }

        #endregion

        internal abstract object GetRelevantValue(Axis3DType axisType);

        internal abstract string GetDefaultTooltipValue();

        /// <summary>
        /// A missing plot info gives NaN on that coordinate. With only an X info at Position 10,
        /// the result is (10, NaN, NaN).
        /// </summary>
        internal static RadPoint3D GetUnsafeDataPointLocation(DataPoint3D dataPoint)
        {
            RadPoint3D location = new RadPoint3D
                            {
                                X = dataPoint.xAxisPlotInfo != null ? dataPoint.xAxisPlotInfo.Position : Double.NaN,
                                Y = dataPoint.yAxisPlotInfo != null ? dataPoint.yAxisPlotInfo.Position : Double.NaN,
                                Z = dataPoint.zAxisPlotInfo != null ? dataPoint.zAxisPlotInfo.Position : Double.NaN
                            };

            return location;
        }

        /// <summary>
        /// Same rule as the location: with only an X info of Length 2, the size is (2, NaN, NaN).
        /// </summary>
        internal static RadSize3D GetUnsafeDataPointSize(DataPoint3D dataPoint)
        {
            RadSize3D size = new RadSize3D
                            {
                                X = dataPoint.xAxisPlotInfo != null ? dataPoint.xAxisPlotInfo.Length : Double.NaN,
                                Y = dataPoint.yAxisPlotInfo != null ? dataPoint.yAxisPlotInfo.Length : Double.NaN,
                                Z = dataPoint.zAxisPlotInfo != null ? dataPoint.zAxisPlotInfo.Length : Double.NaN
                            };

            return size;
        }

        /// <summary>
        /// Raises the property changed event.
        /// </summary>
        /// <param name="propertyName">Property name which should be use to raise the event.</param>
        internal virtual void OnPropertyChanged(string propertyName)
        {
            // A changed value invalidates only its own axis, through the setter, which also
            // discards the layout slot.
            if (propertyName == XValuePropertyName)
            {
                this.XAxisPlotInfo = null;
            }
            else if (propertyName == YValuePropertyName)
            {
                this.YAxisPlotInfo = null;
            }
            else if (propertyName == ZValuePropertyName)
            {
                this.ZAxisPlotInfo = null;
            }
            else if (propertyName == DataItemPropertyName)
            {
                // A new data item invalidates all three axes at once.
                this.OnDataItemChanged();
            }

            this.RaisePropertyChanged(propertyName);
        }

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        private void RaisePropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so one removed between the check and the
            // call does not cause a call on null.
            PropertyChangedEventHandler handler = this.PropertyChanged;

            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Throws only when replacing one non-null presenter with another; attaching to an empty
        /// slot or detaching with null passes.
        /// </summary>
        private void ThrowIfAttachingToMoreThanOnePresenter(object newPresenter)
        {
            if (this.presenter != null && newPresenter != null)
            {
                throw new InvalidOperationException("Data point is already attached to another Presenter.");
            }
        }

        private void OnDataItemChanged()
        {
            // Fields are cleared directly, bypassing the setters, so the layout slot is reset once
            // below rather than per axis.
            this.xAxisPlotInfo = null;
            this.yAxisPlotInfo = null;
            this.zAxisPlotInfo = null;

            this.ResetLayoutSlot();
        }

        private void ResetLayoutSlot()
        {
            this.layoutSlot = null;
        }
    }
}
