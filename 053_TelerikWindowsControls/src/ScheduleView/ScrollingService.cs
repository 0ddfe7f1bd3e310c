/*
 * Implements the scrolling service interfaces by forwarding every call to the ScheduleViewBase it
 * was constructed with. Horizontal and vertical scrolling assign the view's offset properties
 * directly. The ScrollIntoView overloads pass the occurrence or slot, plus the optional
 * scroll-to-start flag, straight through. It keeps no state beyond that view reference.
 */
namespace Telerik.Windows.Controls.ScheduleView
{
    internal class ScrollingService : IScrollingService, IScrollingServiceCore
    {
        /// <summary>
        /// Set once in the constructor; every member dereferences it.
        /// </summary>
        private ScheduleViewBase scheduleView;

        public ScrollingService(ScheduleViewBase scheduleView)
        {
            this.scheduleView = scheduleView;
        }

        #region IScrollingService Members

        public void ScrollHorizontal(double offsetX)
        {
            this.scheduleView.HorizontalOffset = offsetX;
        }

        public void ScrollVertical(double offsetY)
        {
            this.scheduleView.VerticalOffset = offsetY;
        }

        public void ScrollIntoView(IOccurrence occurrence)
        {
            this.scheduleView.ScrollIntoView(occurrence);
        }

        public void ScrollIntoView(Slot slot)
        {
            this.scheduleView.ScrollIntoView(slot);
        }

        public void ScrollIntoView(Slot slot, bool scrollToStart)
        {
            this.scheduleView.ScrollIntoView(slot, scrollToStart);
        }

        public void ScrollIntoView(IOccurrence occurrence, bool scrollToStart)
        {
            this.scheduleView.ScrollIntoView(occurrence, scrollToStart);
        }

        #endregion
    }
}
