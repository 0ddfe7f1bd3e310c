using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Gets or sets a value that determines which style from <see cref="ScheduleView.AppointmentItemStyle"/> to use
    /// based on <see cref="ScheduleView.ActiveViewDefinition"/>
    /// </summary>
    [StyleTypedPropertyAttribute(Property = "HorizontalStyle", StyleTargetType = typeof(AppointmentItem))]
    [StyleTypedPropertyAttribute(Property = "VerticalStyle", StyleTargetType = typeof(AppointmentItem))]
    [StyleTypedPropertyAttribute(Property = "MonthViewStyle", StyleTargetType = typeof(AppointmentItem))]
    public class OrientedAppointmentItemStyleSelector : ScheduleViewStyleSelector
    {
        /// <summary>
        /// The style that will be applied to <see cref="AppointmentItem"/> when Timetable area has horizontal orientation.
        /// </summary>
        public Style HorizontalStyle
        {
            get; set;
        }

        /// <summary>
        /// The style that will be applied to <see cref="AppointmentItem"/> when Timetable area has vertical orientation.
        /// </summary>
        public Style VerticalStyle
        {
            get; set;
        }

        /// <summary>
        /// The style that will be applied to <see cref="AppointmentItem"/> when Month view is being used.
        /// </summary>
        public Style MonthViewStyle
        {
            get; set;
        }

        public override Style SelectStyle(object item, DependencyObject container, ViewDefinitionBase activeViewDefinition)
        {
            var ai = container as AppointmentItem;
            bool isAllDay = ai != null && ai.IsAllDay;
            Style style = null;

            if (activeViewDefinition != null)
            {
                // Month view takes priority over orientation and all-day state.
                if (activeViewDefinition is MonthViewDefinition)
                {
                    style = this.MonthViewStyle;
                }
                else if (activeViewDefinition.GetOrientation() == System.Windows.Controls.Orientation.Horizontal && !isAllDay ||
                    activeViewDefinition.GetOrientation() == System.Windows.Controls.Orientation.Vertical && isAllDay)
                {
                    style = this.HorizontalStyle;
                }
                else
                {
                    style = this.VerticalStyle;
                }
            }

            // A null style falls through to the base selector.
            return style ?? base.SelectStyle(item, container, activeViewDefinition);
        }
    }
}
