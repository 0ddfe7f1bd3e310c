/*
 * Implements a numeric axis for a 3D chart: it finds the value range of visible series, derives
 * the displayed range and major step through RangeCalculator3D, generates ticks, and maps values
 * to normalized 0..1 positions adjusted for the plot mode. Update runs three cached stages in
 * order (data range, actual range with first major step, plot-mode offsets). Each stage is kept in
 * a nullable field and rebuilt only when that field has been cleared by a data change, a user
 * setting or a plot-mode change, each of which also schedules an update. Normalized tick positions
 * are cached in a list that is cleared whenever the range, step, tick origin or plot mode changes.
 * A change of actual range or first step dispatches an "AxisRangeChanged" message with the axis
 * type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Charting
{
    /// <summary>
    /// Represents a single axis with numerical values.
    /// </summary>
    internal class LinearAxis3DModel : ChartAxis3DModel
    {
        /// <summary>
        /// Basis values handed to NumericalAxisModel.NormalizeStep when CalculateAutoStep
        /// normalizes a raw step.
        /// </summary>
        internal static double[] stepBasis3D = new double[] { 1, 2, 5 };

        /// <summary>
        /// Min/max of the relevant values of all visible series; null means EstablishDataRange
        /// recomputes it on the next Update.
        /// </summary>
        internal ValueRange<double>? dataRange;
        /// <summary>
        /// Range used for positioning and ticks; null makes EstablishActualRange rebuild it, and it
        /// must be set before TryComputeRelativePosition can return a value or GenerateTickInfos
        /// can run.
        /// </summary>
        internal ValueRange<double>? actualRange;
        /// <summary>
        /// Compared with the new actual range so the tick cache is cleared and the range-changed
        /// message is sent only on a real change.
        /// </summary>
        internal ValueRange<double>? previousActualRange;

        /// <summary>
        /// Start offset of the plotted area in normalized units; null forces
        /// EstablishPlotModeOffsets to recompute it, and the transform helpers read .Value, so
        /// Update must have run first.
        /// </summary>
        internal double? plotModeOffsetRelative;
        /// <summary>
        /// Scale applied to normalized positions after the offset; 1 leaves positions unchanged.
        /// </summary>
        internal double plotModeDeltaRelative;

        internal NumericalAxisRangeExtendDirection rangeExtendDirection = NumericalAxisRangeExtendDirection.Both;

        double? tickOrigin;
        double? userMin;
        double? userMax;
        double? userMajorStep;

        /// <summary>
        /// Used by CalculateAutoStep: with the default 7, a span of 60 gives a raw step of 60 / 6 =
        /// 10 before normalization.
        /// </summary>
        int desiredTickCount = 7;

        /// <summary>
        /// Normalized tick positions; an empty list means they must be regenerated.
        /// </summary>
        List<double> tickPositionsCache;
        /// <summary>
        /// First candidate from RangeCalculator3D.EnumerateMajorStepCandidates; null together with
        /// actualRange forces EstablishActualRange to rerun.
        /// </summary>
        double? firstMajorStep;
        double? previousFirstMajorStep;

        /// <summary>
        /// One generated tick: its normalized position after the plot-mode transform, its absolute
        /// axis value and its running index.
        /// </summary>
        private struct TickInfo
        {
            internal double NormalizedPosition;
            internal double AbsoluteValue;
            internal int VirtualIndex;

            internal TickInfo(double normalizedPosition, double absoluteValue, int virtualIndex)
            {
                this.NormalizedPosition = normalizedPosition;
                this.AbsoluteValue = absoluteValue;
                this.VirtualIndex = virtualIndex;
            }
        }

        internal LinearAxis3DModel(IModelOwner3D axis) : base(axis)
        {
            this.tickPositionsCache = new List<double>();
        }

        /// <summary>
        /// Changing the count invalidates the actual range and step, since the auto step depends on
        /// it.
        /// </summary>
        internal int DesiredTickCount
        {
            get
            {
                return this.desiredTickCount;
            }
            set
            {
                if (this.desiredTickCount != value)
                {
                    this.desiredTickCount = value;
                    this.OnRangeRelevantPropertyChanged();
                }
            }
        }

        /// <summary>
        /// A new origin only clears the tick cache; the range stays and ticks are regenerated
        /// against it.
        /// </summary>
        internal double? TickOrigin
        {
            get
            {
                return this.tickOrigin;
            }
            set
            {
                if (this.tickOrigin != value)
                {
                    this.tickOrigin = value;
                    this.tickPositionsCache.Clear();
                    this.ScheduleUpdate();
                }
            }
        }

        internal double? UserMin
        {
            get
            {
                return this.userMin;
            }
            set
            {
                if (this.userMin != value)
                {
                    this.userMin = value;
                    this.OnRangeRelevantPropertyChanged();
                }
            }
        }

        internal double? UserMax
        {
            get
            {
                return this.userMax;
            }
            set
            {
                if (this.userMax != value)
                {
                    this.userMax = value;
                    this.OnRangeRelevantPropertyChanged();
                }
            }
        }

        internal double? UserMajorStep
        {
            get
            {
                return this.userMajorStep;
            }

            set
            {
                if (this.userMajorStep != value)
                {
                    this.userMajorStep = value;
                    this.OnRangeRelevantPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Fills the cache from the first step candidate only when it is empty and returns the same
        /// list instance, so callers see later refills and clears.
        /// </summary>
        internal override List<double> GetOrCreateTickPositions()
        {
            if (this.tickPositionsCache.Count == 0)
            {
                var majorStep = RangeCalculator3D.EnumerateMajorStepCandidates(this).First();
                var tickInfos = this.GenerateTickInfos(majorStep);
                foreach (var tickInfo in tickInfos)
                {
                    this.tickPositionsCache.Add(tickInfo.NormalizedPosition);
                }
            }

            return this.tickPositionsCache;
        }

        /// <summary>
        /// Uses the presentation's actualMajorStep rather than the first candidate; the cast
        /// requires a NumericAxisPresentation3D, which CreateAxisPresentation creates.
        /// </summary>
        internal override IEnumerable<AxisTickModel3D> GenerateTicks(AxisPresentation3D axisPresentation)
        {
            var numericAxisPresentation = (NumericAxisPresentation3D)axisPresentation;

            foreach (var tickInfo in this.GenerateTickInfos(numericAxisPresentation.actualMajorStep))
            {
                var startPosition = axisPresentation.GetTickPosition(tickInfo.NormalizedPosition);
                var endPosition = this.layoutStrategy.GetTickEndPoint(startPosition, axisPresentation.tickScreenAngle);

                var tickModel = new AxisTickModel3D(tickInfo.AbsoluteValue, tickInfo.NormalizedPosition, startPosition, endPosition, tickInfo.VirtualIndex);

                yield return tickModel;
            }
        }

        /// <summary>
        /// The order matters: recomputing the data range clears the actual range, and the offsets
        /// are derived from the actual range and first step.
        /// </summary>
        internal override void Update(AxisUpdateContext3D context)
        {
            this.EstablishDataRange(context);
            this.EstablishActualRange(context.AxisType);
            this.EstablishPlotModeOffsets();

            base.Update(context);
        }

        internal override AxisPresentation3D CreateAxisPresentation(AxisUpdateContext3D context, AxisLinePoints axisLinePoints)
        {
            return new NumericAxisPresentation3D(this, context, axisLinePoints, context.ShouldDisplayAxes);
        }

        /// <summary>
        /// Returns null with no actual range or an unconvertible value. Example: range 0..10 with
        /// step 2 in BetweenTicks gives offset 1/12 and delta 5/6, so 2.5 maps to 0.25, then to
        /// 1/12 + 0.25 * 5/6 ≈ 0.292.
        /// </summary>
        internal override double? TryComputeRelativePosition(object value)
        {
            if (!this.actualRange.HasValue)
            {
                return null;
            }

            var numericalValue = default(double);
            if (!NumericConverter.TryConvertAndParseToDouble(value, out numericalValue))
            {
                return null;
            }

            var range = this.actualRange.Value;
            double relativePosition = (numericalValue - range.Minimum) / (range.Maximum - range.Minimum);
            relativePosition = this.TransformRelativePositionForValue(relativePosition);
            return relativePosition;
        }

        /// <summary>
        /// Example: 6 ticks over 300 units give 60 per slot in OnTicks or BetweenTicks (5
        /// intervals) and 50 in other modes; a single tick takes the whole length.
        /// </summary>
        internal override double ComputeSlotLength(double plotAreaLength)
        {
            var tickCount = this.GetOrCreateTickPositions().Count;
            if (tickCount == 0)
            {
                return 0;
            }

            if (tickCount == 1)
            {
                return plotAreaLength;
            }

            if (this.PlotMode == AxisPlotMode.BetweenTicks || this.PlotMode == AxisPlotMode.OnTicks)
            {
                tickCount--;
            }

            return plotAreaLength / tickCount;
        }

        /// <summary>
        /// New or removed points change the data range, so it is dropped and rebuilt on the next
        /// update.
        /// </summary>
        internal override void OnDataPointsModified()
        {
            base.OnDataPointsModified();
            this.ResetDataRange();
        }

        internal override void OnDataPointPropertyChanged()
        {
            base.OnDataPointPropertyChanged();
            this.ResetDataRange();
        }

        /// <summary>
        /// In BetweenTicks the label is placed from the tick's value through the value transform,
        /// which shifts it half a slot from the tick mark; other modes use the base placement.
        /// </summary>
        internal override RadPoint ComputeLabelBasePoint(AxisTickModel3D tick, AxisPresentation3D axisPresentation)
        {
            if (this.PlotMode == AxisPlotMode.BetweenTicks)
            {
                var normalizedPosition = this.TryComputeRelativePosition(tick.value).Value;
                var startPosition = axisPresentation.GetTickPosition(normalizedPosition);
                var endPosition = this.layoutStrategy.GetTickEndPoint(startPosition, axisPresentation.tickScreenAngle);
                return endPosition;
            }

            return base.ComputeLabelBasePoint(tick, axisPresentation);
        }

        /// <summary>
        /// Both tick positions and offsets depend on the plot mode, so both are invalidated before
        /// the base reacts.
        /// </summary>
        internal override void OnPlotModeChanged(AxisPlotMode oldPlotMode)
        {
            this.tickPositionsCache.Clear();
            this.plotModeOffsetRelative = null;

            base.OnPlotModeChanged(oldPlotMode);
        }
        
        internal virtual object GetSafeUserMinimum()
        {
            return NumericalAxisModel.GetSafeRangeValue(this.userMin, double.MinValue, double.MaxValue);
        }

        internal virtual object GetSafeUserMaximum()
        {
            return NumericalAxisModel.GetSafeRangeValue(this.userMax, double.MinValue, double.MaxValue);
        }

        /// <summary>
        /// The step is bounded below by 0, unlike the minimum and maximum.
        /// </summary>
        internal virtual object GetSafeUserStep()
        {
            return NumericalAxisModel.GetSafeRangeValue(this.userMajorStep, 0, double.MaxValue);
        }

        internal virtual double GetDefaultMinimumOverride(ValueRange<double> valueRange)
        {
            return valueRange.Minimum;
        }

        /// <summary>
        /// Example: range 0..100 with 7 desired ticks gives 100 / 6 ≈ 16.67, which NormalizeStep
        /// then adjusts using stepBasis3D and stepIncrement.
        /// </summary>
        internal virtual double CalculateAutoStep(ValueRange<double> range, int stepIncrement)
        {
            var step = (range.maximum - range.minimum) / (this.DesiredTickCount - 1);
            return NumericalAxisModel.NormalizeStep(step, stepIncrement, LinearAxis3DModel.stepBasis3D);
        }

        /// <summary>
        /// Rounds values to zero with precision that depends on the current tick step.
        /// </summary>
        static double RoundZeroValue(double value, double tickStep)
        {
            // Example: a step of 2 gives eps 2e-6, so an accumulated 1e-7 becomes exactly 0 while
            // 0.001 is kept.
            var eps = tickStep / 1e6;
            var isZero = (value - eps) < 0 && 0 < (value + eps);
            return isZero ? 0 : value;
        }

        /// <summary>
        /// Values that cannot be converted to double leave the range unchanged.
        /// </summary>
        static ValueRange<double> AdjustRange(object value, ValueRange<double> range)
        {
            var doubleValue = default(double);
            if (NumericConverter.TryConvertAndParseToDouble(value, out doubleValue))
            {
                return AdjustRange(doubleValue, range);
            }

            return range;
        }

        /// <summary>
        /// Widens the range to include the value; starting from +infinity/-infinity, the first
        /// value sets both ends.
        /// </summary>
        static ValueRange<double> AdjustRange(double value, ValueRange<double> range)
        {
            if (value > range.maximum)
                range.maximum = value;
            if (value < range.minimum)
                range.minimum = value;
            return range;
        }

        static double TransformRelativePosition(double relativeValue, double relativeOffset, double relativeDelta)
        {
            return relativeOffset + relativeValue * relativeDelta;
        }

        /// <summary>
        /// OnTicksPadded shifts and scales tick positions; BetweenTicks only scales them so the
        /// first tick stays at the axis start; OnTicks leaves them as they are.
        /// </summary>
        double TransformRelativePositionForTick(double normalizedPosition)
        {
            if (this.PlotMode == AxisPlotMode.OnTicksPadded)
            {
                return TransformRelativePosition(normalizedPosition, this.plotModeOffsetRelative.Value, this.plotModeDeltaRelative);
            }

            if (this.PlotMode == AxisPlotMode.BetweenTicks)
            {
                return TransformRelativePosition(normalizedPosition, 0, this.plotModeDeltaRelative);
            }

            return normalizedPosition;
        }

        /// <summary>
        /// Values are shifted and scaled in every mode but OnTicks, so in BetweenTicks a value
        /// lands half a slot after its tick.
        /// </summary>
        double TransformRelativePositionForValue(double normalizedPosition)
        {
            if (this.PlotMode == AxisPlotMode.OnTicks)
            {
                return normalizedPosition;
            }

            return TransformRelativePosition(normalizedPosition, this.plotModeOffsetRelative.Value, this.plotModeDeltaRelative);
        }

        ValueRange<double> GetTickRange(AxisRange3D range, double tickStep, double delta)
        {
            // The ticks should go in the context of a global step. For example, if we have a range (1.3,6.9), having a step 2,
            // the ticks should start at 2. When range is (3.8, 9), the ticks should start at 4.
            var absoluteTicksOffset = 0d;
            if (this.tickOrigin != null)
            {
                var tickMajorStep = range.MajorStep;
                var rangeOffset = (range.Minimum % tickMajorStep + tickMajorStep) % tickMajorStep;
                // The double modulo keeps the result in [0, tickStep) for negative differences:
                // range minimum 1.3, step 2 and origin 0 give ((0 - 1.3) % 2 + 2) % 2 = 0.7, and
                // over a span of 5.6 a start of 0.125.
                var absoluteShowTickOffset = ((this.tickOrigin.Value - rangeOffset) % tickStep + tickStep) % tickStep;
                absoluteTicksOffset = absoluteShowTickOffset / delta;
            }

            var result = new ValueRange<double>(0, 1);
            if (absoluteTicksOffset != 0)
            {
                result.Minimum = absoluteTicksOffset;
            }

            if (this.PlotMode == AxisPlotMode.BetweenTicks)
            {
                // In BetweenTicks ticks are only scaled, so the loop must run to 1 / delta; with
                // delta 5/6 it ends at 1.2, which scales back to 1.
                result.Maximum = 1 / this.plotModeDeltaRelative;
            }
            return result;
        }

        /// <summary>
        /// Does nothing while a data range is cached; a recomputation clears actualRange so the
        /// next stage rebuilds it.
        /// </summary>
        void EstablishDataRange(AxisUpdateContext3D context)
        {
            if (this.dataRange.HasValue)
            {
                return;
            }

            this.dataRange = this.CalculateRange(context);
            this.actualRange = null;
        }

        /// <summary>
        /// The step is recomputed whenever either value is missing, and when anything differs from
        /// the previous pass the tick cache and offsets are cleared as well.
        /// </summary>
        void EstablishActualRange(Axis3DType axisType)
        {
            if (this.actualRange.HasValue && this.firstMajorStep.HasValue)
            {
                return;
            }

            if (!this.actualRange.HasValue)
            {
                this.actualRange = RangeCalculator3D.CalculateBaseRangeInfo(this, this.rangeExtendDirection);
            }

            this.firstMajorStep = RangeCalculator3D.EnumerateMajorStepCandidates(this).First();

            if (this.previousActualRange != this.actualRange || this.previousFirstMajorStep != this.firstMajorStep)
            {
                this.tickPositionsCache.Clear();
                this.chart.MessageDispatcher.DispatchMessage(new Chart3DDispatcherMessage("AxisRangeChanged", axisType));
                this.previousActualRange = this.actualRange;
                this.previousFirstMajorStep = this.firstMajorStep;
                this.plotModeOffsetRelative = null;
            }
        }

        /// <summary>
        /// Example: range 0..10 with step 2 gives 5 whole intervals, so padded modes get offset 0.5
        /// / 6 = 1/12 and delta 1 - 1/6 = 5/6, reserving half a slot at each end.
        /// </summary>
        void EstablishPlotModeOffsets()
        {
            if (this.plotModeOffsetRelative.HasValue)
            {
                return;
            }

            var majorStep = RangeCalculator3D.EnumerateMajorStepCandidates(this).First();
            var valueRange = 0d;
            if (this.actualRange.HasValue)
            {
                valueRange = this.actualRange.Value.maximum - this.actualRange.Value.minimum;
            }

            // Truncates to whole steps; with no actual range the span is 0, giving an offset of
            // 0.5 and a delta of 0 in padded modes.
            var labelIntervalNumber = (int)(valueRange / majorStep);
            this.plotModeOffsetRelative = 0;
            this.plotModeDeltaRelative = 1;

            if (this.PlotMode == AxisPlotMode.BetweenTicks || this.PlotMode == AxisPlotMode.OnTicksPadded)
            {
                this.plotModeOffsetRelative = 0.5 / (labelIntervalNumber + 1);
                this.plotModeDeltaRelative = 1 - 2 * this.plotModeOffsetRelative.Value;
            }
        }

        ValueRange<double> CalculateRange(AxisUpdateContext3D context)
        {
            var range = this.CalculateNormalRange(context);
            return range;
        }

        /// <summary>
        /// Starts inverted so any value widens the range; hidden series are skipped, and every
        /// series must be a CartesianSeries3DModel or the cast throws.
        /// </summary>
        ValueRange<double> CalculateNormalRange(AxisUpdateContext3D context)
        {
            var range = new ValueRange<double>()
            {
                minimum = double.PositiveInfinity,
                maximum = double.NegativeInfinity
            };

            foreach (var model in this.chart.series)
            {
                var cartesianSeries = (CartesianSeries3DModel)model;
                if (!cartesianSeries.IsVisible)
                    continue;

                foreach (var dataPoint in model.DataPoints)
                {
                    object val = dataPoint.GetRelevantValue(context.AxisType);
                    range = AdjustRange(val, range);
                }
            }

            // With no convertible values the maximum stays at -infinity, so the range collapses to
            // 0..0.
            if (range.maximum == double.NegativeInfinity)
            {
                range.minimum = range.maximum = 0;
            }
            return range;
        }

        /// <summary>
        /// Keeps the data range but drops the actual range and step, since user limits and step
        /// settings affect only those.
        /// </summary>
        void OnRangeRelevantPropertyChanged()
        {
            this.actualRange = null;
            this.firstMajorStep = null;
            this.ScheduleUpdate();
        }

        /// <summary>
        /// Walks normalized positions in steps of step / span while accumulating the absolute
        /// value. Example: range 0..10 with step 2 yields 6 ticks at 0, 0.2 … 1.0 with values 0 …
        /// 10 and indexes 0 … 5; the AreClose check keeps the last tick despite rounding.
        /// </summary>
        IEnumerable<TickInfo> GenerateTickInfos(double majorStep)
        {
            var range = new AxisRange3D(this.actualRange.Value.minimum, this.actualRange.Value.maximum, majorStep, -1);
            var delta = range.Maximum - range.Minimum;
            var isValidDelta = LinearAxisModel.IsValidDouble(delta);
            // An invalid span, as judged by LinearAxisModel.IsValidDouble, produces no ticks at
            // all.
            if (!isValidDelta)
            {
                yield break;
            }

            var tickStep = range.MajorStep;
            var tickMajorStep = tickStep;
            var deltaInv = tickMajorStep / delta;
            var tickRange = this.GetTickRange(range, tickStep, delta);
            var tickEndCrossValue = tickRange.maximum;
            var crossValue = tickRange.minimum;
            var endValue = range.Minimum + crossValue * delta;
            // Rounded count of whole steps from the range minimum to the first tick.
            var virtualIndex = (int)((endValue - range.Minimum) / tickMajorStep + 0.5);

            if (this.tickOrigin.HasValue)
            {
                // if tickOrigin is set, the virtual indexes need to be computed relative to it.
                var stepsFromOrigin = Math.Round((endValue - this.tickOrigin.Value) / tickStep);
                // Wrapped into 0..LabelInterval-1 even for ticks before the origin: -3 steps with
                // an interval of 2 gives ((-3 % 2) + 2) % 2 = 1.
                virtualIndex = (int)((stepsFromOrigin % this.LabelInterval + this.LabelInterval) % this.LabelInterval);
            }

            while (crossValue < tickEndCrossValue || RadMath.AreClose(crossValue, tickEndCrossValue))
            {
                // Clears floating residue that builds up from repeated addition of the step.
                var relativeValue = RoundZeroValue(endValue, tickMajorStep);
                var tickInfo = new TickInfo(this.TransformRelativePositionForTick(crossValue), relativeValue, virtualIndex);
                yield return tickInfo;

                crossValue += deltaInv;
                endValue += tickMajorStep;
                virtualIndex++;
            }
        }

        /// <summary>
        /// Only the data range is cleared; EstablishDataRange then clears the actual range in turn.
        /// </summary>
        void ResetDataRange()
        {
            this.dataRange = null;
            this.ScheduleUpdate();
        }
    }
}
