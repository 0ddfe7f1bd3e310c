/*
 * Chooses a data template for time ruler entries from the active view definition, the container
 * type, the orientation and whether a tick is major or minor. Month views pick by container alone,
 * while week and day views pick by orientation and tick type. Every other case falls to the
 * timeline templates, which split group containers by orientation and item containers by
 * orientation and tick type. Anything still unmatched goes to the base selector.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class TimeRulerItemTemplateSelector : ScheduleViewDataTemplateSelector
    {
        /// <summary>
        /// Each template property is returned as is once its case is reached, so an unset one
        /// yields null instead of falling back to the base selector.
        /// </summary>
        public DataTemplate MonthItemTemplate
        {
            get;
            set;
        }

        public DataTemplate MonthGroupTemplate
        {
            get;
            set;
        }

        public DataTemplate HorizontalDayMajorItemTemplate
        {
            get;
            set;
        }

        public DataTemplate HorizontalDayMinorItemTemplate
        {
            get;
            set;
        }

        public DataTemplate HorizontalWeekMajorItemTemplate
        {
            get;
            set;
        }

        public DataTemplate HorizontalWeekMinorItemTemplate
        {
            get;
            set;
        }

        public DataTemplate HorizontalTimelineMajorItemTemplate
        {
            get;
            set;
        }

        public DataTemplate HorizontalTimelineMinorItemTemplate
        {
            get;
            set;
        }

        public DataTemplate HorizontalTimelineGroupTemplate
        {
            get;
            set;
        }

        public DataTemplate VerticalDayMajorItemTemplate
        {
            get;
            set;
        }

        public DataTemplate VerticalDayMinorItemTemplate
        {
            get;
            set;
        }

        public DataTemplate VerticalWeekMajorItemTemplate
        {
            get;
            set;
        }

        public DataTemplate VerticalWeekMinorItemTemplate
        {
            get;
            set;
        }

        public DataTemplate VerticalTimelineMajorItemTemplate
        {
            get;
            set;
        }

        public DataTemplate VerticalTimelineMinorItemTemplate
        {
            get;
            set;
        }

        public DataTemplate VerticalTimelineGroupTemplate
        {
            get;
            set;
        }

        /// <summary>
        /// The tests run in a fixed order, month, then week, then day, then the timeline checks,
        /// and the first branch that returns wins.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container, ViewDefinitionBase activeViewDefinition)
        {
            // Null for items that are not TickData; the week, day and item-level timeline branches
            // need it, while the month and group branches do not.
            var tickData = item as TickData;

            // A month view whose container is neither a group nor an item returns nothing here; it
            // fails every later test and reaches the base selector.
            if (activeViewDefinition is MonthViewDefinition)
            {
                if (container is TimeRulerGroupItem)
                {
                    return this.MonthGroupTemplate;
                }
                else if (container is TimeRulerItem)
                {
                    return this.MonthItemTemplate;
                }
            }

            // Week is tested before day, so a definition that matches both types gets the week
            // templates. Without TickData, a week view drops through to the timeline checks.
            if (activeViewDefinition is WeekViewDefinition && tickData != null)
            {
                if (activeViewDefinition.GetOrientation() == Orientation.Horizontal)
                {
                    if (tickData.Type == TickType.Major)
                    {
                        return this.HorizontalWeekMajorItemTemplate;
                    }
                    else
                    {
                        return this.HorizontalWeekMinorItemTemplate;
                    }
                }
                else
                {
                    if (tickData.Type == TickType.Major)
                    {
                        return this.VerticalWeekMajorItemTemplate;
                    }
                    else
                    {
                        return this.VerticalWeekMinorItemTemplate;
                    }
                }
            }

            // Same split as the week branch: Horizontal against any other orientation, then Major
            // against any other tick type, so every non-major tick gets the minor template.
            if (activeViewDefinition is DayViewDefinition && tickData != null)
            {
                if (activeViewDefinition.GetOrientation() == Orientation.Horizontal)
                {
                    if (tickData.Type == TickType.Major)
                    {
                        return this.HorizontalDayMajorItemTemplate;
                    }
                    else
                    {
                        return this.HorizontalDayMinorItemTemplate;
                    }
                }
                else
                {
                    if (tickData.Type == TickType.Major)
                    {
                        return this.VerticalDayMajorItemTemplate;
                    }
                    else
                    {
                        return this.VerticalDayMinorItemTemplate;
                    }
                }
            }

            // Reached by views other than month, week and day, and by week or day entries lacking
            // TickData; a group container gets a timeline group template whatever the item is.
            if (container is TimeRulerGroupItem)
            {
                if (activeViewDefinition.GetOrientation() == Orientation.Horizontal)
                {
                    return this.HorizontalTimelineGroupTemplate;
                }
                else
                {
                    return this.VerticalTimelineGroupTemplate;
                }
            }
            else if (container is TimeRulerItem)
            {
                // An item container without TickData gets no timeline template here and is left to
                // the base selector.
                if (activeViewDefinition.GetOrientation() == Orientation.Horizontal)
                {
                    if (tickData != null)
                    {
                        if (tickData.Type == TickType.Major)
                        {
                            return this.HorizontalTimelineMajorItemTemplate;
                        }
                        else
                        {
                            return this.HorizontalTimelineMinorItemTemplate;
                        }
                    }
                }
                else
                {
                    if (tickData != null)
                    {
                        if (tickData.Type == TickType.Major)
                        {
                            return this.VerticalTimelineMajorItemTemplate;
                        }
                        else
                        {
                            return this.VerticalTimelineMinorItemTemplate;
                        }
                    }
                }
            }

            // Reached when no branch returned, e.g. for a container that is neither a
            // TimeRulerGroupItem nor a TimeRulerItem.
            return base.SelectTemplate(item, container, activeViewDefinition);
        }
    }
}
