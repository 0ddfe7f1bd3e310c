using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.ScheduleView;
using Telerik.Windows.Controls.ScheduleView.Snapping;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Change handlers of properties that are read where they are used: the dialog styles, host
    /// factory, categories and time markers when a dialog is made, the behaviours and the data
    /// object provider through the services that GetServiceProvider builds anew each time, and the
    /// deferred scrolling flag while scrolling. Only the highlight styles redraw what shows them.
    /// </summary>
    public partial class ScheduleViewBase
    {
        /// <summary>
        /// The handlers of VisibleRangeChanged.
        /// </summary>
        private EventHandler visibleRangeChanged;

        /// <summary>
        /// The decoration blocks of a slot in the group (any group when null): one for each time
        /// the slot occurs (each start of its recurrence pattern, or the slot itself) that meets the
        /// visible range, within the group's date when the group has one.
        /// </summary>
        private IEnumerable<IDecorationBlock> GetOccurrenceIntersectedWithGroup(Slot slot, IGroupItemInfo info)
        {
            IDateSpan range = this.visibleRangeCache ?? this.VisibleRange;
            if (slot == null || range == null)
            {
                return Enumerable.Empty<IDecorationBlock>();
            }

            TimeSpan duration = slot.End - slot.Start;
            IEnumerable<DateSpan> occurrences = slot.RecurrencePattern == null
                ? new[] { new DateSpan(slot.Start, slot.End) }
                : slot.RecurrencePattern.GetOccurrences(slot.Start, range.Start - duration, range.End).Select(start => new DateSpan(start, duration));

            DateTime? groupDate = info != null && info.Name is DateTime ? (DateTime?)info.Name : null;
            return occurrences
                .Where(occurrence => occurrence.IntersectsWith(range))
                .Where(occurrence => groupDate == null || occurrence.IntersectsWith(new DateSpan(groupDate.Value.Date, TimeSpan.FromDays(1))))
                .Select(occurrence => DecorationBlockFactory.CreateDecorationBlock(slot, info, occurrence, this.TimeZone))
                .ToList();
        }

        /// <summary>
        /// The containers of the view's own (ungrouped) occurrences that meet the visible span, with
        /// their rectangles worked out; containers of occurrences outside it go back to the pool.
        /// Under simple recurrence rendering a recurring occurrence shows only where it is retained.
        /// The rectangles take their length from CalculatedMinLength, so the available length
        /// is not needed here.
        /// </summary>
        private IEnumerable<AppointmentItem> GenerateAppointmentContainers(IDateSpan visibleDateSpan, double availableLength)
        {
            var containers = new List<AppointmentItem>();
            if (this.groups == null)
            {
                return containers;
            }

            this.CalculateAppointmentItemRenderRectangle();
            IRoundService roundService = this.PositioningHelper.RoundService;
            foreach (AppointmentsHelper.AppointmentSlotGroupInfo group in this.groups)
            {
                foreach (AppointmentsHelper.OccurrenceInfo occurrenceInfo in group.Occurrences)
                {
                    bool isVisible = roundService.GetAppointmentDateSpan(occurrenceInfo.Occurrence).IntersectsWith(visibleDateSpan);
                    bool isSpecial = isVisible && this.EnableSimpleReccurrenceRendering && occurrenceInfo.Occurrence.Appointment.IsRecurring();
                    bool isRetained;
                    if (isSpecial && this.IsDisplayed(occurrenceInfo, out isRetained))
                    {
                        isVisible = isRetained;
                    }

                    if (isVisible)
                    {
                        if (!occurrenceInfo.HasContainer)
                        {
                            this.GetAppointmentContainer(occurrenceInfo);
                        }

                        if (isSpecial)
                        {
                            this.DisplaySpecialOccurrence(occurrenceInfo);
                        }

                        containers.Add(occurrenceInfo.Container);
                    }
                    else if (occurrenceInfo.HasContainer)
                    {
                        this.RecycleAppointmentItem(occurrenceInfo.Container);
                    }
                }
            }

            return containers;
        }

        private static void OnSchedulerDialogHostFactoryChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnSchedulerDialogHostStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnEditAppointmentDialogStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnDeleteAppointmentConfirmDialogStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnRecurrenceChoiceDialogStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnRecurrenceChoiceDeleteDialogStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnRecurrenceChoiceResizeDialogStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnRecurrenceChoiceDragDropDialogStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnEditRecurrenceDialogStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnCategoriesSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnTimeMarkersSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnDragDropBehaviorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnDataObjectProviderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnAppointmentSelectionBehaviorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnSlotSelectionBehaviorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnSnapBehaviorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnNavigationBehaviorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private void OnIsDeferredScrollingEnabledChanged(bool oldValue, bool newValue)
        {
        }

        /// <summary>
        /// The step and the padding reach the drag scrolling through the bindings set up with the scroll bars.
        /// </summary>
        private void OnScrollStepChanged(double oldValue, double newValue)
        {
        }

        private void OnScrollAreaPaddingChanged(Thickness oldValue, Thickness newValue)
        {
        }

        /// <summary>
        /// The highlight panel and the ruler lines take the styles when they lay out their items.
        /// </summary>
        private static void OnSlotHighlightStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scheduleView = d as ScheduleViewBase;
            if (scheduleView != null)
            {
                if (scheduleView.highlightPanel != null)
                {
                    scheduleView.highlightPanel.InvalidateMeasure();
                }

                if (scheduleView.timeRulerLinesPanel != null)
                {
                    scheduleView.timeRulerLinesPanel.InvalidateMeasure();
                }
            }
        }
    }
}
