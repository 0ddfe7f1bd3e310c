/*
 * Adds vertical scrolling of a TimelineScrollBar to the horizontal swipe. The slider's selection
 * start and range are recorded at construction, and each vertical move sets a new selection from
 * those initial values, clamped to 0..1 by the shared helper.
 */
using System.Windows;
using Telerik.Windows.Controls.Timeline;

namespace Telerik.Windows.Controls.TimeControlsCommon
{
    internal class TimelineSwipeHelper : TimeControlSwipeHelper
    {
        private readonly TimelineScrollBar verticalSlider;
        private readonly double initialVerticalStart;
        private readonly double initialVisibleVerticalRange;
        private readonly double panelActualHeight;

        internal TimelineSwipeHelper(Point startPosition, TimeBarBase timeBarBase, TimelineScrollBar verticalSlider, double panelActualHeight)
            : base(startPosition, timeBarBase)
        {
            this.verticalSlider = verticalSlider;
            // NaN when there is no slider; HandleVerticalSwipe checks the slider first, so these
            // values are never used in that case.
            this.initialVerticalStart = this.verticalSlider != null ? this.verticalSlider.SelectionStart : double.NaN;
            this.initialVisibleVerticalRange = this.verticalSlider != null ? this.verticalSlider.SelectionEnd -
                                                                             this.verticalSlider.SelectionStart : double.NaN;

            this.panelActualHeight = panelActualHeight;
        }

        internal void HandleVerticalSwipe(Point currentPosition)
        {
            if (this.verticalSlider != null)
            {
                // Dragging up gives a positive offset and moves the selection forward: with height
                // 200, a 50-pixel upward drag adds 0.25.
                var offset = this.StartPosition.Y - currentPosition.Y;
                double fractionPart = offset / this.panelActualHeight;

                SelectionRange<double> newRange = TimeControlSwipeHelper.CalculateCoercedSelectionRange(this.initialVerticalStart,
                                                                                                        fractionPart,
                                                                                                        this.initialVisibleVerticalRange);

                // The whole selection is replaced in one assignment, so its start and end change
                // together.
                this.verticalSlider.Selection = newRange;
            }
        }
    }
}
