using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Gets or sets a value that determines which style from <see cref="ScheduleView.GroupHeaderStyle"/> to use
    /// based on <see cref="ScheduleView.ActiveViewDefinition"/>
    /// </summary>
    [StyleTypedPropertyAttribute(Property = "HorizontalStyle", StyleTargetType = typeof(GroupHeader))]
    [StyleTypedPropertyAttribute(Property = "VerticalStyle", StyleTargetType = typeof(GroupHeader))]
    [StyleTypedPropertyAttribute(Property = "HorizontalBottomLevelStyle", StyleTargetType = typeof(GroupHeader))]
    [StyleTypedPropertyAttribute(Property = "VerticalBottomLevelStyle", StyleTargetType = typeof(GroupHeader))]
    [StyleTypedPropertyAttribute(Property = "HorizontalTodayStyle", StyleTargetType = typeof(GroupHeader))]
    [StyleTypedPropertyAttribute(Property = "VerticalTodayStyle", StyleTargetType = typeof(GroupHeader))]
    [StyleTypedPropertyAttribute(Property = "HorizontalTodayBottomLevelStyle", StyleTargetType = typeof(GroupHeader))]
    [StyleTypedPropertyAttribute(Property = "VerticalTodayBottomLevelStyle", StyleTargetType = typeof(GroupHeader))]
    [StyleTypedPropertyAttribute(Property = "MonthViewWeekGroupStyle", StyleTargetType = typeof(GroupHeader))]
    [StyleTypedPropertyAttribute(Property = "MonthViewBottomLevelWeekGroupStyle", StyleTargetType = typeof(GroupHeader))]
    public class OrientedGroupHeaderStyleSelector : ScheduleViewStyleSelector
    {
        /// <summary>
        /// The style that will be applied to <see cref="GroupHeader"/>s when Timetable area has vertical orientation.
        /// </summary>
        public Style HorizontalStyle
        {
            get;
            set;
        }

        /// <summary>
        /// The style that will be applied to <see cref="GroupHeader"/>s when Timetable area has horizontal orientation.
        /// </summary>
        public Style VerticalStyle
        {
            get;
            set;
        }

        /// <summary>
        /// The style that will be applied to bottom-level <see cref="GroupHeader"/>s when Timetable area has vertical orientation.
        /// </summary>
        public Style HorizontalBottomLevelStyle
        {
            get;
            set;
        }

        /// <summary>
        /// The style that will be applied to bottom-level <see cref="GroupHeader"/>s when Timetable area has horizontal orientation.
        /// </summary>
        public Style VerticalBottomLevelStyle
        {
            get;
            set;
        }

        public Style HorizontalTodayStyle
        {
            get;
            set;
        }

        public Style VerticalTodayStyle
        {
            get;
            set;
        }

        public Style HorizontalTodayBottomLevelStyle
        {
            get;
            set;
        }

        public Style VerticalTodayBottomLevelStyle
        {
            get;
            set;
        }

        public ResourceGroupHeaderStyleSelector ResourceStyleSelector
        {
            get;
            set;
        }

        /// <summary>
        /// The style that will be applied to <see cref="GroupHeader"/>s that are not bottom-level when Month view is being used.
        /// </summary>
        public Style MonthViewWeekGroupStyle
        {
            get;
            set;
        }

        /// <summary>
        /// The style that will be applied to bottom-level <see cref="GroupHeader"/>s when Month view is being used.
        /// </summary>
        public Style MonthViewBottomLevelWeekGroupStyle
        {
            get;
            set;
        }

        public override Style SelectStyle(object item, DependencyObject container, ViewDefinitionBase activeViewDefinition)
        {
            var groupHeader = container as GroupHeader;
            // Any container that is not a GroupHeader, or a missing view definition, gets the base
            // result.
            if (groupHeader == null || activeViewDefinition == null)
            {
                return base.SelectStyle(item, container, activeViewDefinition);
            }

            var orientation = activeViewDefinition.GetOrientation();
            var resource = GetResource(item);
            // A resource-specific style overrides every other rule; the date-based rules apply
            // only when it returns null.
            if (resource != null && this.ResourceStyleSelector != null)
            {
                var resourceStyle = this.ResourceStyleSelector.SelectResourceGroupHeaderStyle(resource, groupHeader, orientation);
                if (resourceStyle != null)
                {
                    return resourceStyle;
                }
            }

            if (activeViewDefinition is MonthViewDefinition)
            {
                // In month view a null style is returned as is, without any fallback.
                return !groupHeader.IsBottomLevel ? this.MonthViewWeekGroupStyle : this.MonthViewBottomLevelWeekGroupStyle;
            }

            // A vertical orientation selects the Horizontal* styles, in line with the property
            // summaries above.
            if (orientation == Orientation.Vertical)
            {
                // The today styles are used first, and the bottom-level style is tried before the
                // general one.
                if (IsToday(item))
                {
                    if (groupHeader.IsBottomLevel && this.HorizontalTodayBottomLevelStyle != null)
                    {
                        return this.HorizontalTodayBottomLevelStyle;
                    }

                    if (this.HorizontalTodayStyle != null)
                    {
                        return this.HorizontalTodayStyle;
                    }
                }

                if (groupHeader.IsBottomLevel && this.HorizontalBottomLevelStyle != null)
                {
                    return this.HorizontalBottomLevelStyle;
                }

                return this.HorizontalStyle;
            }

            if (IsToday(item))
            {
                if (groupHeader.IsBottomLevel && this.VerticalTodayBottomLevelStyle != null)
                {
                    return this.VerticalTodayBottomLevelStyle;
                }

                if (this.VerticalTodayStyle != null)
                {
                    return this.VerticalTodayStyle;
                }
            }

            if (groupHeader.IsBottomLevel && this.VerticalBottomLevelStyle != null)
            {
                return this.VerticalBottomLevelStyle;
            }

            return this.VerticalStyle;
        }

        private static IResource GetResource(object item)
        {
            var group = item as System.Windows.Data.CollectionViewGroup;
            if (group != null)
            {
                var resource = group.Name as IResource;
                if (resource != null)
                {
                    return resource;
                }
            }

            return null;
        }

        private static bool IsToday(object item)
        {
            var group = item as System.Windows.Data.CollectionViewGroup;
            if (group != null)
            {
                // A non-DateTime group name gives null and is treated as not today.
                var date = group.Name as DateTime?;
                return date != null && date.HasValue && date.Value.IsToday();
            }

            return false;
        }
    }
}
