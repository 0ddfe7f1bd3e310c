/*
 * Base model for a 3D Cartesian series. It owns the data point collection created by
 * CreateDataPoint3DCollection and listens to changes in that collection and in individual points.
 * It turns those changes, together with chart dispatcher messages about axes and plot area size,
 * into plot-info invalidation and update requests on the chart. Validity is tracked by
 * areAllPlotInfosValid, which MarkSomePlotInfosAsInvalid clears. The per-axis
 * MarkAllPlotInfosAsInvalid is virtual so derived series can track axes separately, and Update,
 * empty here, is where they rebuild. The chart reference stays null until OnChartChanged, and most
 * notifications are skipped while it is.
 */
namespace Telerik.Charting
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// Contains a collection of <see cref="DataPoint3D"/> instances, belonging to a <see cref="CartesianChart3DModel"/>.
    /// Participates in the update cycle.
    /// </summary>
    abstract class CartesianSeries3DModel : ISeriesModel, IChart3DModelPart, INotifyPropertyChanged
    {
        /// <summary>
        /// Property name raised through PropertyChanged when visibility changes.
        /// </summary>
        internal const string IsVisibleName = "IsVisible";

        /// <summary>
        /// Chart this series belongs to. It stays null until IChart3DModelPart.OnChartChanged
        /// assigns it.
        /// </summary>
        internal CartesianChart3DModel chart;
        /// <summary>
        /// False whenever any point may need its plot info rebuilt. Derived Update code sets it
        /// back to true.
        /// </summary>
        internal bool areAllPlotInfosValid;
        /// <summary>
        /// Cleared whenever points, plot infos or visibility change, so the series gets arranged
        /// again.
        /// </summary>
        internal bool isArrangeValid;
        /// <summary>
        /// Assigned as the Presenter of every data point inserted into the collection.
        /// </summary>
        internal IModelOwner3D owner;

        private IDataPointCollection dataPoints;
        /// <summary>
        /// Maps a data point property name to each axis whose plot infos depend on it. It is filled
        /// once, in the constructor.
        /// </summary>
        private Dictionary<string, List<Axis3DType>> relevantDataPointPropertyNames;
        private bool isVisible;

        /// <summary>
        /// The property value corresponds to the string property name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called from the base constructor, so an override runs before the derived class's own
        /// constructor body.
        /// </summary>
        internal abstract IDataPointCollection CreateDataPoint3DCollection();

        /// <returns>An enumeration of property names/Axis3DType pairs which specify which <a href="http://msdn.microsoft.com/en-us/library/system.component.propertychangedeventargs.propertyname.aspx">PropertyChangedEventArgs.PropertyName</a>
        /// changes will lead to the invalidation of the plot info of the particular axis.</returns>
        internal abstract IEnumerable<KeyValuePair<string, Axis3DType>> RegisterRelevantDataPointPropertyNames();

        #region ISeriesModel implementation

        /// <summary>
        /// Together with IsDataBound, decides whether OnDataPointsModified rejects a change.
        /// </summary>
        bool ISeriesModel.CanModifyDataPoints { get; set; }

        bool ISeriesModel.IsDataBound { get; set; }

        internal IList<DataPoint3D> DataPoints
        {
            get
            {
                return (IList<DataPoint3D>)this.dataPoints;
            }
        }

        IDataPointCollection ISeriesModel.DataPoints
        {
            get
            {
                return this.dataPoints;
            }
        }

        #endregion

        #region IChart3DModelPart implementation

        /// <summary>
        /// Sends DataPointsModified to the old chart before switching and to the new one after, so
        /// both are notified. An empty collection sends nothing.
        /// </summary>
        void IChart3DModelPart.OnChartChanged(CartesianChart3DModel chart3D)
        {
            DispatchMessageDataPointsModifiedIfCollectionIsNotEmpty();

            this.chart = chart3D;

            DispatchMessageDataPointsModifiedIfCollectionIsNotEmpty();
        }

        void IChart3DModelPart.ReceiveDispatcherMessage(Chart3DDispatcherMessage message)
        {
            this.OnReceiveDispatcherMessage(message);
        }

        private void DispatchMessageDataPointsModifiedIfCollectionIsNotEmpty()
        {
            if (this.chart != null && this.dataPoints.Count > 0)
            {
                this.chart.MessageDispatcher.DispatchMessage(new Chart3DDispatcherMessage("DataPointsModified"));
            }
        }

        #endregion

        /// <summary>
        /// Builds the collection, hooks its events and merges the registered pairs. A name
        /// registered twice therefore maps to both axes, for example "A" with X and Y gives A -&gt;
        /// [X, Y].
        /// </summary>
        internal CartesianSeries3DModel(IModelOwner3D owner)
        {
            this.dataPoints = this.CreateDataPoint3DCollection();
            ((ITrackableCollection)this.dataPoints).CollectionModified += this.DataPoints_CollectionModified;
            this.dataPoints.DataPointPropertyChanged += this.DataPoint_PropertyChanged;
            this.relevantDataPointPropertyNames = new Dictionary<string, List<Axis3DType>>();
            foreach (KeyValuePair<string, Axis3DType> pair in this.RegisterRelevantDataPointPropertyNames())
            {
                List<Axis3DType> axisTypes;
                if (!this.relevantDataPointPropertyNames.TryGetValue(pair.Key, out axisTypes))
                {
                    axisTypes = new List<Axis3DType>();
                }

                axisTypes.Add(pair.Value);
                this.relevantDataPointPropertyNames[pair.Key] = axisTypes;
            }

            // A new series starts visible.
            this.isVisible = true;

            this.owner = owner;
        }

        internal bool IsVisible
        {
            get
            {
                return this.isVisible;
            }

            set
            {
                if (this.isVisible != value)
                {
                    this.isVisible = value;
                    this.OnIsVisibleChanged();
                }
            }
        }

        /// <summary>
        /// Inserts and replaces flag the series so the next Update revisits its points. Every
        /// action, including removals and clears, invalidates the arrange and reaches the chart as
        /// DataPointsModified.
        /// </summary>
        internal virtual void OnDataPointsModified(CollectionModifiedEventArgs args)
        {
            if (args.Action == CollectionModifiedAction.InsertItem ||
                args.Action == CollectionModifiedAction.ReplaceItem)
            {
                this.MarkSomePlotInfosAsInvalid();
            }

            this.isArrangeValid = false;

            ISeriesModel seriesModel = this;
            // A data-bound series rejects changes unless CanModifyDataPoints is set. When this
            // throws, the flags above are already cleared, and presenters are not updated and no
            // message is sent.
            if (seriesModel.IsDataBound && !seriesModel.CanModifyDataPoints)
            {
                throw new InvalidOperationException("Cannot modify the data points that belong to a databound series.");
            }

            this.UpateDataPointPresenter(args);

            // Without a chart there is no dispatcher, so the message is skipped.
            if (this.chart != null)
            {
                this.chart.MessageDispatcher.DispatchMessage(new Chart3DDispatcherMessage("DataPointsModified"));
            }
        }

        internal virtual void Update(ChartUpdateContext3D context)
        {
        }

        private void DataPoints_CollectionModified(object sender, CollectionModifiedEventArgs e)
        {
            this.OnDataPointsModified(e);
        }

        /// <summary>
        /// Only registered property names matter. In an XYZ series, for example, an XValue change
        /// invalidates X plot infos for all points and forwards the affected axis list in a
        /// DataPointPropertyChanged message.
        /// </summary>
        private void DataPoint_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.chart == null)
            {
                return;
            }

            List<Axis3DType> axisTypes;
            if (this.relevantDataPointPropertyNames.TryGetValue(e.PropertyName, out axisTypes))
            {
                foreach (Axis3DType axisType in axisTypes)
                {
                    this.MarkAllPlotInfosAsInvalid(axisType);
                }

                if (this.chart != null)
                {
                    this.chart.MessageDispatcher.DispatchMessage(new Chart3DDispatcherMessage("DataPointPropertyChanged", axisTypes));
                    this.MarkSomePlotInfosAsInvalid();
                }
            }
        }

        /// <summary>
        /// The base version cannot track single axes, so it only flags the series. Derived classes
        /// add per-axis state on top.
        /// </summary>
        internal virtual void MarkAllPlotInfosAsInvalid(Axis3DType axisType)
        {
            this.MarkSomePlotInfosAsInvalid();
        }

        /// <summary>
        /// Each handler checks the message name itself, so at most one of them acts on a given
        /// message.
        /// </summary>
        internal virtual void OnReceiveDispatcherMessage(Chart3DDispatcherMessage message)
        {
            this.HandleDispatcherMessage_AxisChanged(message);
            this.HandleDispatcherMessage_AxisRangeChanged(message);
            this.HandleDispatcherMessage_PlotAreaSizeChangedMessage(message);
            this.HandleDispatcherMessage_AxisPlotModeChangedMessage(message);
        }

        /// <summary>
        /// Invalidates each of the three axes through the virtual overload, so derived per-axis
        /// flags are all set.
        /// </summary>
        internal void MarkAllPlotInfosAsInvalid()
        {
            this.MarkAllPlotInfosAsInvalid(Axis3DType.X);
            this.MarkAllPlotInfosAsInvalid(Axis3DType.Y);
            this.MarkAllPlotInfosAsInvalid(Axis3DType.Z);
        }

        internal void MarkSomePlotInfosAsInvalid()
        {
            this.areAllPlotInfosValid = false;
        }

        /// <summary>
        /// Marks the arrange invalid and schedules an update before raising PropertyChanged.
        /// </summary>
        internal virtual void OnIsVisibleChanged()
        {
            this.OnVisibilityChanged();
            this.RaisePropertyChanged(IsVisibleName);
        }

        internal void OnVisibilityChanged()
        {
            this.isArrangeValid = false;
            this.ScheduleUpdate();
        }

        /// <summary>
        /// Does nothing while the series is not attached to a chart.
        /// </summary>
        internal void ScheduleUpdate()
        {
            if (this.chart != null)
            {
                this.chart.ScheduleUpdate();
            }
        }

        private void HandleDispatcherMessage_AxisChanged(Chart3DDispatcherMessage message)
        {
            if (message.Message != "AxisChanged")
            {
                return;
            }

            // AxisChanged and AxisRangeChanged carry the affected Axis3DType as MessageArgs.
            this.MarkAllPlotInfosAsInvalid((Axis3DType)message.MessageArgs);
        }

        private void HandleDispatcherMessage_AxisRangeChanged(Chart3DDispatcherMessage message)
        {
            if (message.Message != "AxisRangeChanged")
            {
                return;
            }

            this.MarkAllPlotInfosAsInvalid((Axis3DType)message.MessageArgs);
        }

        private void HandleDispatcherMessage_PlotAreaSizeChangedMessage(Chart3DDispatcherMessage message)
        {
            if (message.Message != "PlotAreaSizeChanged")
            {
                return;
            }

            // MessageArgs holds the size before the change. Only dimensions that differ from the
            // chart's current size are invalidated, so a change in X alone touches only X plot
            // infos.
            RadSize3D oldSize = (RadSize3D)message.MessageArgs;
            if (oldSize.X != this.chart.PlotAreaSize.X)
            {
                this.MarkAllPlotInfosAsInvalid(Axis3DType.X);
            }

            if (oldSize.Y != this.chart.PlotAreaSize.Y)
            {
                this.MarkAllPlotInfosAsInvalid(Axis3DType.Y);
            }

            if (oldSize.Z != this.chart.PlotAreaSize.Z)
            {
                this.MarkAllPlotInfosAsInvalid(Axis3DType.Z);
            }
        }

        private void HandleDispatcherMessage_AxisPlotModeChangedMessage(Chart3DDispatcherMessage message)
        {
            if (message.Message != "AxisPlotModeChangedMessage")
            {
                return;
            }

            var args = (AxisPlotModeChangedArgs)message.MessageArgs;
            // Plot-mode switches for which AreBetweenTicksAndOnTicksPadded returns true leave the
            // plot infos as they are.
            if (CategoricalAxis3DModel.AreBetweenTicksAndOnTicksPadded(args.OldPlotMode, args.NewPlotMode))
            {
                return;
            }

            this.MarkAllPlotInfosAsInvalid(args.AxisType);
        }

        private void RaisePropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Keeps each point's Presenter set to the owner while it is in the collection, and clears
        /// it on removal, replacement or clear. Other actions leave presenters unchanged.
        /// </summary>
        private void UpateDataPointPresenter(CollectionModifiedEventArgs args)
        {
            switch (args.Action)
            {
                case CollectionModifiedAction.ReplaceItem:
                    ((DataPoint3D)args.OldItem).Presenter = null;
                    ((DataPoint3D)args.NewItem).Presenter = this.owner;
                    break;
                case CollectionModifiedAction.ClearItems:
                    foreach (DataPoint3D dataPoint in args.ClearedItems)
                    {
                        dataPoint.Presenter = null;
                    }
                    break;
                case CollectionModifiedAction.InsertItem:
                    ((DataPoint3D)args.NewItem).Presenter = this.owner;
                    break;
                case CollectionModifiedAction.RemoveItem:
                    ((DataPoint3D)args.OldItem).Presenter = null;
                    break;
            }
        }
    }
}
