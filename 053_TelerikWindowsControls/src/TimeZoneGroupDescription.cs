using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Groups the view by the time zones of its TimeZonesSource: every appointment shows in each
    /// time zone's group, at that zone's time.
    /// </summary>
    public class TimeZoneGroupDescription : GroupDescription
    {
        /// <summary>
        /// The time zones of the source: its TimeZoneInfo items and the zones its strings name by id.
        /// </summary>
        public static IEnumerable<TimeZoneInfo> GetTimeZonesToGroup(IEnumerable timeZonesSource)
        {
            if (timeZonesSource == null)
            {
                return Enumerable.Empty<TimeZoneInfo>();
            }

            return timeZonesSource.Cast<object>()
                .Select(item => item as TimeZoneInfo ?? (item is string ? TimeZoneInfo.FindSystemTimeZoneById((string)item) : null))
                .Where(zone => zone != null)
                .ToList();
        }

        /// <summary>
        /// Makes the view's time zones the group names.
        /// </summary>
        public void CreateGroupNames(ScheduleViewBase scheduleView)
        {
            this.GroupNames.Clear();
            if (scheduleView == null)
            {
                return;
            }

            foreach (TimeZoneInfo timeZone in GetTimeZonesToGroup(scheduleView.TimeZonesSource))
            {
                this.GroupNames.Add(timeZone);
            }
        }

        public override object GroupNameFromItem(object item, int level, CultureInfo culture)
        {
            return this.GroupNames.Cast<object>().ToList();
        }
    }

    /// <summary>
    /// The time zone an element shows its times in; the machine's own zone unless set.
    /// </summary>
    public static class TimeZoneProperties
    {
        public static readonly DependencyProperty TimeZoneProperty =
            DependencyProperty.RegisterAttached("TimeZone", typeof(TimeZoneInfo), typeof(TimeZoneProperties), new PropertyMetadata(TimeZoneInfo.Local));

        public static TimeZoneInfo GetTimeZone(DependencyObject element)
        {
            return (TimeZoneInfo)element.GetValue(TimeZoneProperty);
        }

        public static void SetTimeZone(DependencyObject element, TimeZoneInfo value)
        {
            element.SetValue(TimeZoneProperty, value);
        }
    }
}
