/*
 * Drags the visible period of a TimeBarBase horizontally. The start position and the visible
 * bounds are captured at construction, and each move is computed from those initial values rather
 * than from the previous move, so repeated calls do not add up. The static helper applies the same
 * clamping to normalized selection ranges.
 */
using System;
using System.Windows;

namespace Telerik.Windows.Controls.TimeControlsCommon
{
    internal class TimeControlSwipeHelper
    {
        internal readonly Point StartPosition;
        readonly long initialVisibleStartTicks;
        readonly long initialVisibleRangeInTicks;

        internal TimeControlSwipeHelper(Point startPosition, TimeBarBase timeBarBase)
        {
            this.StartPosition = startPosition;

            this.initialVisibleStartTicks = timeBarBase.VisiblePeriodStart.Ticks;
            this.initialVisibleRangeInTicks = timeBarBase.VisiblePeriodEnd.Ticks - timeBarBase.VisiblePeriodStart.Ticks;
        }

        internal static SelectionRange<double> CalculateCoercedSelectionRange(double value, double offset, double range)
        {
            // Values are fractions in 0..1. Example: value 0.8, offset 0.15 and range 0.2 give
            // 0.95..1.15, which is shifted back to 0.8..1.0 so the width is kept.
            var newSelectionStart = value + offset;
            if (newSelectionStart < 0)
            {
                newSelectionStart = 0;
            }

            var newSelectionEnd = newSelectionStart + range;
            if (newSelectionEnd > 1)
            {
                newSelectionStart = 1 - range;
                newSelectionEnd = 1;
            }

            return new SelectionRange<double>(newSelectionStart, newSelectionEnd);
        }

        internal void HandleHorizontalSwipe(TimeBarBase timeControl, Point currentPosition, double containerActualWidth)
        {
            // A drag to the left gives a positive offset and moves the period later; dragging a
            // quarter of the width shifts it by a quarter of the initial visible range.
            var offset = this.StartPosition.X - currentPosition.X;
            // Calculate Fraction Part variable. This value will indicate how far the visible period has to move.
            double fractionPart = offset / containerActualWidth;

            // Result represents the distance that the visible period has to be moved. Move it in the opposite direction!
            long offsetInTicks = (long)(fractionPart * this.initialVisibleRangeInTicks);

            var result = CalculateCoercedVisiblePeriod(timeControl.PeriodStart, timeControl.PeriodEnd, this.initialVisibleStartTicks, this.initialVisibleRangeInTicks, offsetInTicks);

            timeControl.VisiblePeriodStart = result.NewStart;
            timeControl.VisiblePeriodEnd = result.NewEnd;
        }

        private static VisiblePeriodResult CalculateCoercedVisiblePeriod(DateTime periodStart, DateTime periodEnd,
                                                                                long visibleStartTicks, long visibleRangeInTicks, long offsetInTicks)
        {
            // The offset is applied to the initial start, not to the control's current start.
            var newVisibleStart = new DateTime(visibleStartTicks + offsetInTicks);

            // If visible period start is less the period let's correct it.
            if (newVisibleStart.Ticks < periodStart.Ticks)
            {
                newVisibleStart = periodStart;
            }

            var newVisipeEnd = newVisibleStart.AddTicks(visibleRangeInTicks);

            // If visible period is greater then period let's correct both VisibleStart and VisibleEnd
            if (newVisipeEnd.Ticks > periodEnd.Ticks)
            {
                newVisipeEnd = periodEnd;
                newVisibleStart = newVisipeEnd.AddTicks(-visibleRangeInTicks);
            }

            return new VisiblePeriodResult()
                            {
                                NewStart = newVisibleStart,
                                NewEnd = newVisipeEnd
                            };
        }
    }
}
