/*
 * Turns pinch gestures on a TimeBarBase into a new visible period. The period and visible bounds
 * are captured in ticks at construction; the four-argument constructor also records the initial
 * finger positions, the zoom limits and the container width. HandleNoPointsPinch zooms around the
 * centre of the visible period by a given factor. HandleTwoPointsPinch compares the current finger
 * positions with the initial ones to get a scale and an offset. Both then write VisiblePeriodStart
 * and VisiblePeriodEnd, kept inside the whole period.
 */
using System;
using System.Windows;

namespace Telerik.Windows.Controls.TimeControlsCommon
{
    /// <summary>
    /// Contains functionalities for calcualting a new visible period after a pinch (multi-touch) operation.
    /// </summary>
    internal class TimeControlPinchHelper
    {
        #region Fields

        /// <summary>
        /// InvalidResult marks a pinch that must leave the visible period unchanged.
        /// </summary>
        private struct PinchZoomResult
        {
            internal bool IsValid;
            internal double Offset;
            internal double NewZoomRange;
            internal static PinchZoomResult InvalidResult = new PinchZoomResult() { IsValid = false, Offset = double.NaN, NewZoomRange = double.NaN };
        }

        double periodStartTicks;
        double initialVisibleStartTicks;
        double initialVisibleEndTicks;
        double periodEndTicks;
        double initialVisibleRangeInTicks;
        double initialLeftPosition;
        double initialRightPosition;
        double minRangeInTicks;
        double maxRangeInTicks;
        double containerActualWidth;

        #endregion Fields

        #region Constructor

        internal TimeControlPinchHelper(TimeBarBase timeBarBase)
        {
            this.periodStartTicks = timeBarBase.PeriodStart.Ticks;
            this.initialVisibleStartTicks = timeBarBase.VisiblePeriodStart.Ticks;
            this.initialVisibleEndTicks = timeBarBase.VisiblePeriodEnd.Ticks;
            this.periodEndTicks = timeBarBase.PeriodEnd.Ticks;
        }

        /// <summary>
        /// Initializes a new instance of the TimeBarPinchHelper class.
        /// </summary>
        /// <param name="timeBarBase">The <see cref="TimeBarBase"/> instance for which a new visible period will be calculated.</param>
        /// <param name="left">The left position of the initial pinch operation.</param>
        /// <param name="right">The right position of the initial pinch operation.</param>
        /// <param name="containerActualWidth">The <see cref="TimeBarBase"/> actual width.</param>
        internal TimeControlPinchHelper(TimeBarBase timeBarBase, double left, double right, double containerActualWidth)
            : this(timeBarBase)
        {
            this.initialVisibleRangeInTicks = this.initialVisibleEndTicks - this.initialVisibleStartTicks;
            this.initialLeftPosition = left;
            this.initialRightPosition = right;
            this.minRangeInTicks = timeBarBase.MinZoomRange.Ticks;
            // A MaxZoomRange of zero or less, or of Int64.MaxValue, means no upper limit, so
            // double.MaxValue is used.
            this.maxRangeInTicks = 0 < timeBarBase.MaxZoomRange.Ticks && timeBarBase.MaxZoomRange.Ticks < Int64.MaxValue ?
                                        timeBarBase.MaxZoomRange.Ticks : double.MaxValue;
            this.containerActualWidth = containerActualWidth;
        }

        #endregion Constructor

        #region Public methods

        internal static double Coerce(double value, double min, double max)
        {
            // Clamps value to [min, max]; if min exceeds max, the result is max.
            return Math.Min(Math.Max(min, value), max);
        }

        /// <summary>
        /// Calculates and sets a new visible period according to the pinch zoon factor.
        /// </summary>
        /// <param name="timeControl">The TimeControl instance for which a new visible period will be calculated.</param>
        /// <param name="factor">The zoom factor. This parameter will be mostly relevant if there are no starting points for the pinch (multitouch) operation.</param>
        internal void HandleNoPointsPinch(TimeBarBase timeControl, double factor)
        {
            double totalPeriodTime = this.periodEndTicks - this.periodStartTicks;
            // All positions are fractions of the whole period. Example: period 0..1000 ticks and
            // visible 400..600 give start 0.4, range 0.2 and centre 0.5; factor 2 gives range 0.1,
            // so the new period is 450..550.
            double visibleRangeStart = (this.initialVisibleStartTicks - this.periodStartTicks) / totalPeriodTime;
            double visibleRange = (this.initialVisibleEndTicks - this.initialVisibleStartTicks) / totalPeriodTime;
            double selectionCenter = visibleRangeStart + visibleRange / 2;
            double selectionRange = visibleRange / factor;
            // MinZoomRange, converted to a fraction, sets the floor on the zoomed range.
            selectionRange = Math.Max(timeControl.MinZoomRange.Ticks / totalPeriodTime, selectionRange);
            // A MaxZoomRange of zero means no upper limit here.
            if (timeControl.MaxZoomRange.Ticks != 0)
            {
                selectionRange = Math.Min(selectionRange, timeControl.MaxZoomRange.Ticks / totalPeriodTime);
            }

            double selectionStart = selectionCenter - selectionRange / 2;
            if (selectionStart < 0)
            {
                // The start is clamped at the period start before the end is computed.
                selectionStart = 0;
            }

            double newSelectionEnd = selectionStart + selectionRange;
            // Shifts the window left instead of shrinking it, so the clamped range keeps its
            // width as far as the whole period allows.
            if (newSelectionEnd > 1)
            {
                newSelectionEnd = 1;
                selectionStart = Math.Max(0, 1 - selectionRange);
            }

            var startTicks = periodStartTicks + selectionStart * totalPeriodTime;
            var endTicks = periodStartTicks + newSelectionEnd * totalPeriodTime;

            timeControl.VisiblePeriodStart = new DateTime((long)startTicks);
            timeControl.VisiblePeriodEnd = new DateTime((long)endTicks);
        }

        internal void HandleTwoPointsPinch(TimeBarBase timeControl, double left, double right)
        {
            PinchZoomResult pinchZoomResult = this.CalculatePinchZoomResult(left, right);

            if (pinchZoomResult.IsValid)
            {
                // Offset is subtracted, so a negative offset moves the period later; the start is
                // clamped to the period.
                double targetReferencePoint = Coerce(this.initialVisibleStartTicks - pinchZoomResult.Offset,
                    this.periodStartTicks, this.periodEndTicks);
                timeControl.VisiblePeriodStart = new DateTime((long)targetReferencePoint);

                // The end builds on the start already clamped and set on the control, so near the
                // period end it is clamped and the visible range can shrink.
                double newVisiblePeriodEnd = Coerce(timeControl.VisiblePeriodStart.Ticks + pinchZoomResult.NewZoomRange,
                    this.periodStartTicks, this.periodEndTicks);
                timeControl.VisiblePeriodEnd = new DateTime((long)newVisiblePeriodEnd);
            }
        }

        #endregion Public methods

        #region Helper methods
        private PinchZoomResult CalculatePinchZoomResult(double newLeft, double newRight)
        {
            // Finger positions are normalized by container width, so level and offsets do not
            // depend on pixels.
            double oldLeftNormalized = this.initialLeftPosition / this.containerActualWidth;
            double oldRightNormalized = this.initialRightPosition / this.containerActualWidth;
            double newLeftNormalized = newLeft / this.containerActualWidth;
            double newRightNormalized = newRight / this.containerActualWidth;

            // Ratio of the new finger distance to the old one. Example: width 1000 with old
            // 100..300 gives a distance of 0.2; new 50..350 gives 0.3, so level is 1.5 and a
            // 600-tick range becomes 400.
            double level = (newRightNormalized - newLeftNormalized) / (oldRightNormalized - oldLeftNormalized);
            if (level == 1)
            {
                // With an unchanged finger distance the range is kept and the offset is 0, so a
                // pure two-finger drag does not pan.
                return new PinchZoomResult { IsValid = true, Offset = 0, NewZoomRange = this.initialVisibleRangeInTicks };
            }

            // NaN comes from 0/0 when both finger distances are zero; zooming in at the minimum or
            // out at the maximum is rejected as well.
            if (double.IsNaN(level)
                || (level > 1 && this.initialVisibleRangeInTicks <= this.minRangeInTicks)
                || (level < 1 && this.initialVisibleRangeInTicks >= this.maxRangeInTicks))
            {
                return PinchZoomResult.InvalidResult;
            }

            double newZoomRange = this.initialVisibleRangeInTicks / level;
            newZoomRange = Coerce(newZoomRange, this.minRangeInTicks, this.maxRangeInTicks);

            // The old midpoint is scaled by level and compared with the new midpoint, then
            // converted to ticks. In the example above the old middle is 0.2, scaled to 0.3; the
            // new middle is 0.2, so the offset is -0.1 * 400 = -40 and the start moves 40 ticks
            // later.
            double oldMiddle = (oldLeftNormalized + oldRightNormalized) / 2;
            double oldZoomMiddle = oldMiddle * level;
            double newMiddle = (newLeftNormalized + newRightNormalized) / 2;
            double newOffset = newMiddle - oldZoomMiddle;
            newOffset *= newZoomRange;

            return new PinchZoomResult { IsValid = true, Offset = newOffset, NewZoomRange = newZoomRange };
        }

        #endregion Helper methods
    }
}
