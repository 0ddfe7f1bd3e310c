using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// How the schedule view shows an appointment now: a rectangle for each of its items on
    /// screen, painted with the item, placed (Canvas.Left and Top) where the item is in the view.
    /// </summary>
    internal class AppointmentItemsRenderingHelper
    {
        private readonly ScheduleViewBase scheduleView;

        public AppointmentItemsRenderingHelper(ScheduleViewBase scheduleView)
        {
            this.scheduleView = scheduleView;
        }

        /// <summary>
        /// The rectangles of the items that show <paramref name="occurrence"/> (all occurrences of
        /// an appointment given as such); items not in the view's visual tree are skipped.
        /// </summary>
        public IEnumerable<Rectangle> GetDisplayedRectangles(IOccurrence occurrence)
        {
            foreach (AppointmentItem item in this.scheduleView.GetAllAppointmentContainers())
            {
                Occurrence shown = item.OccurrenceInfo != null ? item.OccurrenceInfo.Occurrence : null;
                bool matches = shown != null && ((occurrence is IAppointment && shown.Appointment.Equals(occurrence)) || shown.Equals(occurrence));
                if (!matches || !item.IsVisible || !this.scheduleView.IsAncestorOf(item))
                {
                    continue;
                }

                Point position = item.TransformToAncestor(this.scheduleView).Transform(new Point());
                var rectangle = new Rectangle { Width = item.ActualWidth, Height = item.ActualHeight, Fill = new VisualBrush(item) };
                Canvas.SetLeft(rectangle, position.X);
                Canvas.SetTop(rectangle, position.Y);
                yield return rectangle;
            }
        }
    }
}
