/*
 * Models a 3D bar series. Each data point becomes a box that runs from an origin to its value
 * along one display axis, and along the other two axes has a fixed bar width centred on its value.
 * Three values are cached in nullable fields, where null means stale: the resolved display
 * direction, the bar width and the origin in plot units. Setters and dispatcher messages null them
 * out. Update rebuilds them in that order before the base class recomputes per-point plot infos
 * through TryCreatePlotInfo, which reads all three.
 */
namespace Telerik.Charting
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Contains a collection of <see cref="DataPoint3D"/> instances, belonging to a <see cref="CartesianChart3DModel"/>.
    /// Participates in the update cycle.
    /// </summary>
    class BarSeries3DModel : XyzSeries3DModel
    {
        /// <summary>
        /// Direction requested from outside. Null asks for it to be inferred from the chart's axes.
        /// </summary>
        private Axis3DType? displayDirection;
        /// <summary>
        /// Direction actually used. It stays null until EnsureActualDisplayDirection resolves it
        /// during Update.
        /// </summary>
        private Axis3DType? actualDisplayDirection;
        /// <summary>
        /// Cached bar thickness on the two cross axes, in plot units. Null means EnsureBarWidth
        /// must recompute it.
        /// </summary>
        private double? barWidth;
        /// <summary>
        /// Value on the display axis where bars start. It can be any object the axis can position.
        /// </summary>
        private object originValue;
        /// <summary>
        /// Cached origin in plot units along the display axis. Null means EnsureOrigin must
        /// recompute it.
        /// </summary>
        private double? origin;
        /// <summary>
        /// Fraction of a slot left empty around a bar. The bar fills 1 - gapLength of the slot, so
        /// the default 0.3 makes bars 70% of the slot wide.
        /// </summary>
        private double gapLength = 0.3;

        internal BarSeries3DModel(IModelOwner3D owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Changing the requested direction clears the resolved one. The next Update then
        /// re-resolves it, which also resets the bar width and every plot info.
        /// </summary>
        internal Axis3DType? DisplayDirection
        {
            get
            {
                return this.displayDirection;
            }

            set
            {
                if (this.displayDirection != value)
                {
                    this.displayDirection = value;
                    this.actualDisplayDirection = null;
                    this.ScheduleUpdate();
                }
            }
        }

        /// <summary>
        /// A new gap changes only the bar thickness. Plot infos on all three axes are still
        /// invalidated, and the cached width is dropped.
        /// </summary>
        internal double GapLength
        {
            get
            {
                return this.gapLength;
            }

            set
            {
                if (this.gapLength != value)
                {
                    this.gapLength = value;
                    this.barWidth = null;
                    this.MarkAllPlotInfosAsInvalid();
                    this.ScheduleUpdate();
                }
            }
        }

        /// <summary>
        /// Clearing the cached origin is enough here, because EnsureOrigin invalidates the
        /// display-axis plot infos itself once it recomputes the origin.
        /// </summary>
        internal object OriginValue
        {
            get
            {
                return this.originValue;
            }

            set
            {
                if (this.originValue != value)
                {
                    this.originValue = value;
                    this.origin = null;
                    this.ScheduleUpdate();
                }
            }
        }

        /// <summary>
        /// Infers the value axis when the chart has exactly two categorical axes and one linear
        /// axis, and returns the type the chart reports for that linear axis. For example,
        /// categorical X and Z with a linear Y yield Y. Any other combination, including missing
        /// axes, yields null.
        /// </summary>
        internal static Axis3DType? TryGetDisplayDirection(CartesianChart3DModel chartModel)
        {
            int categoricalCount = 0;
            int linearCount = 0;
            LinearAxis3DModel linearAxis = null;
            var axes = new List<ChartAxis3DModel>()
            {
                chartModel.XAxis,
                chartModel.YAxis,
                chartModel.ZAxis,
            };

            foreach (var axis in axes)
            {
                if (axis is CategoricalAxis3DModel)
                {
                    categoricalCount++;
                }
                else
                {
                    // Reached only for non-categorical axes. When the counts below match, exactly
                    // one such axis exists, so linearAxis then holds it.
                    linearAxis = axis as LinearAxis3DModel;
                    if (linearAxis != null)
                    {
                        linearCount++;
                    }
                }
            }

            if (categoricalCount == 2 && linearCount == 1)
            {
                Axis3DType? displayDirection = chartModel.TryGetAxisType(linearAxis);
                return displayDirection.Value;
            }

            return null;
        }

        /// <summary>
        /// The order matters. Width and origin both depend on the resolved direction, and
        /// base.Update then builds plot infos that read the cached width and origin.
        /// </summary>
        internal override void Update(ChartUpdateContext3D context)
        {
            this.EnsureActualDisplayDirection();
            this.EnsureBarWidth(context.PlotAreaSize);
            this.EnsureOrigin(context.PlotAreaSize);

            base.Update(context);
        }

        /// <summary>
        /// Along the display axis the extent runs between the origin and the value in either order,
        /// so values below the origin make bars grow the other way. With origin 50, a value at 120
        /// gives begin 50 and length 70, while a value at 20 gives begin 20 and length 30. On each
        /// other axis the box is barWidth long and centred on the value.
        /// </summary>
        internal override AxisPlotInfo3D TryCreatePlotInfo(ChartAxis3DModel axis, object value, double plotAreaLength, Axis3DType axisType)
        {
            if (axis == null)
            {
                return null;
            }

            double? position = axis.TryComputeRelativePosition(value);
            if (!position.HasValue)
            {
                return null;
            }

            // Relative axis position scaled by the plot area length on this axis.
            double plotInfo = position.Value * plotAreaLength;
            AxisPlotInfo3D axisInfo;

            if (this.actualDisplayDirection == axisType)
            {
                double begin = Math.Min(origin.Value, plotInfo);
                double end = Math.Max(origin.Value, plotInfo);
                axisInfo = new AxisPlotInfo3D(begin, end - begin);
            }
            else
            {
                axisInfo = new AxisPlotInfo3D(plotInfo - this.barWidth.Value / 2, this.barWidth.Value);
            }

            return axisInfo;
        }

        /// <summary>
        /// On top of the base handling, every collection change, including removals and clears,
        /// invalidates plot infos on all three axes. The next Update then recomputes every
        /// remaining point.
        /// </summary>
        internal override void OnDataPointsModified(CollectionModifiedEventArgs args)
        {
            base.OnDataPointsModified(args);

            this.MarkAllPlotInfosAsInvalid();
        }

        /// <summary>
        /// The base handlers run first and invalidate the affected axis. The handlers below then
        /// drop whichever bar-specific caches each message affects.
        /// </summary>
        internal override void OnReceiveDispatcherMessage(Chart3DDispatcherMessage message)
        {
            base.OnReceiveDispatcherMessage(message);

            this.HandleDispatcherMessage_AxisChanged(message);
            this.HandleDispatcherMessage_AxisRangeChanged(message);
            this.HandleDispatcherMessage_PlotAreaSizeChangedMessage(message);
            this.HandleDispatcherMessage_AxisPlotModeChangedMessage(message);
        }

        private void HandleDispatcherMessage_AxisChanged(Chart3DDispatcherMessage message)
        {
            if (message.Message != "AxisChanged")
            {
                return;
            }

            // A replaced axis can change both which axis carries the values and where the origin
            // sits. The bar width is reset later, when the direction is resolved again.
            this.actualDisplayDirection = null;
            this.origin = null;
        }

        private void HandleDispatcherMessage_AxisRangeChanged(Chart3DDispatcherMessage message)
        {
            if (message.Message != "AxisRangeChanged")
            {
                return;
            }

            // A range change alters slot lengths and the plot position of the origin, so both
            // caches are rebuilt.
            this.barWidth = null;
            this.origin = null;
        }

        private void HandleDispatcherMessage_PlotAreaSizeChangedMessage(Chart3DDispatcherMessage message)
        {
            if (message.Message != "PlotAreaSizeChanged")
            {
                return;
            }

            // A resized plot area rescales slot lengths and the origin, so both are rebuilt.
            this.barWidth = null;
            this.origin = null;
        }

        private void HandleDispatcherMessage_AxisPlotModeChangedMessage(Chart3DDispatcherMessage message)
        {
            if (message.Message != "AxisPlotModeChangedMessage")
            {
                return;
            }

            var args = (AxisPlotModeChangedArgs)message.MessageArgs;
            // Plot-mode changes for which AreBetweenTicksAndOnTicksPadded returns true need no
            // work here, matching the base handler.
            if (CategoricalAxis3DModel.AreBetweenTicksAndOnTicksPadded(args.OldPlotMode, args.NewPlotMode))
            {
                return;
            }

            // A mode change on the value axis only moves the origin. EnsureOrigin re-invalidates
            // that axis when it rebuilds the origin.
            if (this.actualDisplayDirection == args.AxisType)
            {
                this.origin = null;
                return;
            }

            // A mode change on a cross axis alters its slot length, so the width is reset. Both
            // cross axes are then invalidated, because both use that width; the value axis keeps
            // its plot infos.
            this.barWidth = null;
            if (this.actualDisplayDirection != Axis3DType.X)
            {
                this.MarkAllPlotInfosAsInvalid(Axis3DType.X);
            }

            if (this.actualDisplayDirection != Axis3DType.Y)
            {
                this.MarkAllPlotInfosAsInvalid(Axis3DType.Y);
            }

            if (this.actualDisplayDirection != Axis3DType.Z)
            {
                this.MarkAllPlotInfosAsInvalid(Axis3DType.Z);
            }
        }

        /// <summary>
        /// An explicit DisplayDirection wins. Otherwise the direction is inferred from the axes,
        /// with Z as the fallback when inference returns null.
        /// </summary>
        private void EnsureActualDisplayDirection()
        {
            if (this.actualDisplayDirection != null)
            {
                return;
            }

            var storedDisplayDirection = this.actualDisplayDirection;
            if (this.displayDirection != null)
            {
                this.actualDisplayDirection = this.displayDirection;
            }
            else
            {
                this.actualDisplayDirection = TryGetDisplayDirection(this.chart) ?? Axis3DType.Z;
            }

            // Resolving a direction resets the bar width and every plot info, since which axes
            // carry the width depends on it.
            if (this.actualDisplayDirection != storedDisplayDirection)
            {
                this.barWidth = null;
                this.MarkAllPlotInfosAsInvalid();
            }
        }

        /// <summary>
        /// The bar width is the shortest slot length among the cross axes, times the fill factor 1
        /// - gapLength clamped to [0, 1]. Example: gapLength 0.3 gives 0.7; with direction Y and
        /// slot lengths 40 on X and 60 on Z, the width is 0.7 * 40 = 28. A missing cross axis
        /// contributes 0, giving zero width.
        /// </summary>
        private void EnsureBarWidth(RadSize3D plotAreaSize)
        {
            if (this.barWidth != null)
            {
                return;
            }

            double gapLength = 1d - this.gapLength;
            gapLength = Math.Max(0d, Math.Min(gapLength, 1d));

            double lengthX = this.chart.XAxis != null ? this.chart.XAxis.ComputeSlotLength(plotAreaSize.X) : 0d;
            double lengthY = this.chart.YAxis != null ? this.chart.YAxis.ComputeSlotLength(plotAreaSize.Y) : 0d;
            double lengthZ = this.chart.ZAxis != null ? this.chart.ZAxis.ComputeSlotLength(plotAreaSize.Z) : 0d;
            // Setting the value axis to infinity removes it from the minimum below.
            switch (this.actualDisplayDirection.Value)
            {
                case Axis3DType.X:
                    lengthX = double.PositiveInfinity;
                    break;
                case Axis3DType.Y:
                    lengthY = double.PositiveInfinity;
                    break;
                case Axis3DType.Z:
                    lengthZ = double.PositiveInfinity;
                    break;
            }

            this.barWidth = Math.Min(Math.Min(lengthX, lengthY), lengthZ);
            this.barWidth = gapLength * this.barWidth;
        }

        /// <summary>
        /// Converts OriginValue to a plot-unit position on the value axis. If the axis cannot
        /// position OriginValue, a linear axis falls back to the position of 0, and any other case,
        /// including a missing axis, to relative 0. Example: relative 0.25 on a plot length of 200
        /// gives origin 50.
        /// </summary>
        private void EnsureOrigin(RadSize3D plotAreaSize)
        {
            if (this.origin != null)
            {
                return;
            }

            ChartAxis3DModel axis = this.chart.GetAxis(this.actualDisplayDirection.Value);
            if (axis != null)
            {
                this.origin = axis.TryComputeRelativePosition(this.originValue);
                double zero = 0d;
                if (this.origin == null && axis is LinearAxis3DModel)
                {
                    this.origin = axis.TryComputeRelativePosition(zero);
                }
            }

            if (this.origin == null)
            {
                this.origin = 0d;
            }

            this.origin = this.origin * CartesianChart3DModel.GetRelevantLength(this.actualDisplayDirection.Value, plotAreaSize);

            // Every value-axis extent starts or ends at the origin, so those plot infos are
            // rebuilt on this Update.
            this.MarkAllPlotInfosAsInvalid(this.actualDisplayDirection.Value);
        }
    }
}
