/*
 * Picks styles for time-ruler parts from the container's type, the tick's kind and the orientation
 * of the active view definition. Month view is checked first: group items get MonthViewGroupStyle,
 * and tick items get the today style or the plain month tick style. In every other case, group
 * items, major ticks, minor ticks and lines each get the horizontal or vertical version of their
 * style. Anything left unmatched falls through to the base selector.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// These attributes tell design tools which element type each style property targets; they do
    /// not check anything at run time.
    /// </summary>
    [StyleTypedProperty(Property = "HorizontalGroupItemStyle", StyleTargetType = typeof(TimeRulerGroupItem))]
    [StyleTypedProperty(Property = "VerticalGroupItemStyle", StyleTargetType = typeof(TimeRulerGroupItem))]
    [StyleTypedProperty(Property = "MajorHorizontalTickStyle", StyleTargetType = typeof(TimeRulerItem))]
    [StyleTypedProperty(Property = "MajorVerticalTickStyle", StyleTargetType = typeof(TimeRulerItem))]
    [StyleTypedProperty(Property = "MinorHorizontalTickStyle", StyleTargetType = typeof(TimeRulerItem))]
    [StyleTypedProperty(Property = "MinorVerticalTickStyle", StyleTargetType = typeof(TimeRulerItem))]
    [StyleTypedProperty(Property = "HorizontalLineStyle", StyleTargetType = typeof(TimeRulerLine))]
    [StyleTypedProperty(Property = "VerticalLineStyle", StyleTargetType = typeof(TimeRulerLine))]
    [StyleTypedProperty(Property = "MonthViewGroupStyle", StyleTargetType = typeof(TimeRulerMonthViewGroupItem))]
    [StyleTypedProperty(Property = "MonthViewTickStyle", StyleTargetType = typeof(TimeRulerMonthViewItem))]
    [StyleTypedProperty(Property = "MonthViewTodayTickStyle", StyleTargetType = typeof(TimeRulerMonthViewItem))]
    public class OrientedTimeRulerItemStyleSelector : ScheduleViewStyleSelector
    {
        public Style MonthViewGroupStyle
        {
            get;
            set;
        }

        public Style MonthViewTickStyle
        {
            get;
            set;
        }

        /// <summary>
        /// Optional. When it is null, today's tick in month view falls back to MonthViewTickStyle.
        /// </summary>
        public Style MonthViewTodayTickStyle
        {
            get;
            set;
        }

        public Style HorizontalGroupItemStyle
        {
            get;
            set;
        }

        public Style VerticalGroupItemStyle
        {
            get;
            set;
        }

        public Style MajorHorizontalTickStyle
        {
            get;
            set;
        }

        public Style MajorVerticalTickStyle
        {
            get;
            set;
        }

        public Style MinorHorizontalTickStyle
        {
            get;
            set;
        }

        public Style MinorVerticalTickStyle
        {
            get;
            set;
        }

        public Style HorizontalLineStyle
        {
            get;
            set;
        }

        public Style VerticalLineStyle
        {
            get;
            set;
        }

        /// <summary>
        /// The order of the checks matters. For example, a TimeRulerGroupItem in month view returns
        /// MonthViewGroupStyle before the orientation-based group checks are reached.
        /// </summary>
        public override Style SelectStyle(object item, DependencyObject container, ViewDefinitionBase activeViewDefinition)
        {
            if (activeViewDefinition is MonthViewDefinition)
            {
                if (container is TimeRulerGroupItem)
                {
                    return this.MonthViewGroupStyle;
                }

                // In month view, a TimeRulerItem whose item is not TickData skips this block and
                // falls through to the general checks below.
                if (container is TimeRulerItem)
                {
                    TickData tickData = item as TickData;
                    if (tickData != null)
                    {
                        DateData dateData = tickData.DateData;
                        // A tick dated today uses the today style only when one is set. Otherwise
                        // it falls back to the plain month tick style.
                        if (dateData != null && dateData.DateTime.IsToday() && this.MonthViewTodayTickStyle != null)
                            return this.MonthViewTodayTickStyle;

                        return this.MonthViewTickStyle;
                    }
                }
            }

            TickData data = item as TickData;
            var groupContainer = container as TimeRulerGroupItem;
            if (groupContainer != null)
            {
                // The group style depends only on orientation; the item's data is not consulted.
                Orientation orientation = activeViewDefinition.GetOrientation();
                switch (orientation)
                {
                    case Orientation.Horizontal:
                        return this.HorizontalGroupItemStyle;
                    case Orientation.Vertical:
                        return this.VerticalGroupItemStyle;
                }
            }
            
            var itemContainer = container as TimeRulerItem;
            if (data != null && itemContainer != null)
            {
                // Only Major and Minor ticks get a style here. Other tick types, or an orientation
                // that matches neither case, break out to the line check and then to the base
                // selector.
                switch (data.Type)
                {
                    case TickType.Major:
                        Orientation orientation = activeViewDefinition.GetOrientation();
                        switch (orientation)
                        {
                            case Orientation.Horizontal:
                                return this.MajorHorizontalTickStyle;
                            case Orientation.Vertical:
                                return this.MajorVerticalTickStyle;
                        }
                        break;
                    case TickType.Minor:
                        orientation = activeViewDefinition.GetOrientation();
                        switch (orientation)
                        {
                            case Orientation.Horizontal:
                                return this.MinorHorizontalTickStyle;
                            case Orientation.Vertical:
                                return this.MinorVerticalTickStyle;
                        }
                        break;
                }
            }

            // Lines are checked after ticks, by container type alone.
            var lineContainer = container as TimeRulerLine;
            if (lineContainer != null)
            {
                Orientation orientation = activeViewDefinition.GetOrientation();
                switch (orientation)
                {
                    case Orientation.Horizontal:
                        return this.HorizontalLineStyle;
                    case Orientation.Vertical:
                        return this.VerticalLineStyle;
                }
            }

            // Reached for containers of other types, and for the unmatched cases above.
            return base.SelectStyle(item, container, activeViewDefinition);
        }
    }
}
