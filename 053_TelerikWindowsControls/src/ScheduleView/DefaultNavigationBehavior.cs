/*
 * Turns navigation directions into changes of the selected slot or appointment, plus matching
 * scrolling. Navigate stores the NavigationData first, because the private service properties
 * resolve scrolling, positioning and slot selection from its provider. Arrow keys move the
 * selected slot through ISlotIterationService, either along time or across groups. First and Last
 * jump to the ends of the slot sequence. PageUp and PageDown scroll by one large change and shift
 * the slot or group to match. Next and Previous step through occurrences using NavigationData.
 * When no slot is selected, EnsureSelectedSlot builds one from the selected or current
 * appointment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls.ScheduleView
{
    public class DefaultNavigationBehavior : NavigationBehavior
    {
        /// <summary>
        /// Each access resolves the service again from the provider of the most recent
        /// NavigationData, so these properties work only after Navigate has set the field.
        /// </summary>
        private IScrollingSettings ScrollingSettings
        {
            get { return this.data.ServiceProvider.GetService<IScrollingSettings>(); }
        }

        private IScrollingService ScrollingService
        {
            get { return this.data.ServiceProvider.GetService<IScrollingService>(); }
        }

        private PositioningHelper PositioningHelper
        {
            get { return this.data.ServiceProvider.GetService<PositioningHelper>(); }
        }

        private SlotSelectionService SlotSelectionService
        {
            get { return this.data.ServiceProvider.GetService<SlotSelectionService>(); }
        }

        /// <summary>
        /// Assigned at the start of every Navigate call and read by the service properties above.
        /// </summary>
        private NavigationData data;

        public override void Navigate(NavigationData data, NavigationDirection directon)
        {
            // Must be set before the switch, because every helper reaches its services through
            // properties that dereference this field.
            this.data = data;
            // Any direction not listed in the switch falls through without changing selection or
            // scroll position.
            switch (directon)
            {
                case NavigationDirection.Down:
                    this.NavigateDown(data);
                    break;
                case NavigationDirection.Up:
                    this.NavigateUp(data);
                    break;
                case NavigationDirection.Left:
                    this.NavigateLeft(data);
                    break;
                case NavigationDirection.Right:
                    this.NavigateRight(data);
                    break;
                case NavigationDirection.Next:
                    this.NavigateToNextAppointment(data);
                    break;
                case NavigationDirection.Previous:
                    this.NavigateToPreviousAppointment(data);
                    break;
                case NavigationDirection.First:
                    this.NavigateStart(data);
                    break;
                case NavigationDirection.Last:
                    this.NavigateEnd(data);
                    break;
                case NavigationDirection.PageDown:
                    this.NavigatePageDown(data);
                    break;
                case NavigationDirection.PageUp:
                    this.NavigatePageUp(data);
                    break;
            }
        }

        private static bool IsHorizontal(NavigationData data)
        {
            return data.Orientation == System.Windows.Controls.Orientation.Horizontal;
        }

        /// <summary>
        /// In horizontal orientation, page up selects a group further up. Otherwise it shifts the
        /// selected slot by the amount of time scrolled.
        /// </summary>
        private void NavigatePageUp(NavigationData data)
        {
            if (IsHorizontal(data))
            {
                this.SelectFirstVisibleGroup(data);
            }
            else
            {
                this.SelectTopPageSlot(data);
            }
        }

        private void SelectFirstVisibleGroup(NavigationData data)
        {
            // The offset is clamped at 0, so paging near the top scrolls to the top instead of
            // going negative. For example, offset 150 with a large change of 400 gives 0.
            double scrollingY = Math.Max(0, this.ScrollingSettings.VerticalOffset - this.ScrollingSettings.VerticalLargeChange);
            this.ScrollingService.ScrollVertical(scrollingY);
            // The group is looked up at the target offset computed above, measured against the
            // VerticalOffset read inside NavigateNextGroup.
            this.NavigateNextGroup(data, scrollingY);
        }

        private void NavigateNextGroup(NavigationData data, double scrollingY)
        {
            // The point is taken relative to the current scroll position. X cancels the horizontal
            // offset, and Y is the distance from the current vertical offset to the target. For
            // example, target 200 with current offset 600 gives Y = -400.
            Point offset = new Point(-this.ScrollingSettings.HorizontalOffset, scrollingY - this.ScrollingSettings.VerticalOffset);

            var currentGroup = this.PositioningHelper.GetGroupInfo(offset);
            // The group found at that point supplies the date and resources that the selected slot
            // is moved into. The view then scrolls to that group's header.
            IGroupIdentifier groupToSelect = GroupIdentifier.CreateIdentifier(currentGroup);
            this.UpdateSelectedSlot(data, groupToSelect);
            var headerOffset = this.PositioningHelper.GetAbsoluteGroupHeaderOffset(groupToSelect);
            this.ScrollingService.ScrollVertical(headerOffset);
        }

        /// <summary>
        /// Moves the current slot into the target group. The slot keeps its time of day and
        /// duration, takes the group's date, and takes the group's resources. Selection is then set
        /// to whatever EnsureSelectedSlot returned.
        /// </summary>
        private void UpdateSelectedSlot(NavigationData data, IGroupIdentifier groupToSelect)
        {
            var currentSlot = this.EnsureSelectedSlot(data);

            if (groupToSelect != null && currentSlot != null)
            {
                if (groupToSelect.GroupDate != null)
                {
                    // A slot whose time of day falls before the day start time is treated as
                    // belonging to the day after the group date. For example, with day start
                    // 08:00, a slot at 02:00 and a group dated the 10th, the target date becomes
                    // the 11th.
                    DateTime time = currentSlot.Start.TimeOfDay < this.PositioningHelper.GetDayStartTime() ? (groupToSelect.GroupDate.Value).AddDays(1) : groupToSelect.GroupDate.Value;
                    // The offset is the slot date minus the target date. A slot on the 3rd with a
                    // target of the 10th gives -7 days, and subtracting that moves both Start and
                    // End forward seven days.
                    TimeSpan dateOffset = currentSlot.Start.Date - time;
                    currentSlot.Start = currentSlot.Start.Subtract(dateOffset);
                    currentSlot.End = currentSlot.End.Subtract(dateOffset);
                }

                // Resources are replaced rather than merged, so the slot carries only the target
                // group's resources.
                currentSlot.Resources.Clear();
                currentSlot.Resources.AddRange(groupToSelect.Resources);
            }

            var service = data.ServiceProvider.GetService<SlotSelectionService>();
            service.SetSelection(currentSlot);
        }

        private void SelectLastVisibleGroup(NavigationData data)
        {
            // The offset is clamped at ExtentHeight. Unlike the page up path, nothing scrolls
            // before the group lookup; the scroll happens inside NavigateNextGroup to the header.
            double scrollingY = Math.Min(this.ScrollingSettings.ExtentHeight, this.ScrollingSettings.VerticalOffset + this.ScrollingSettings.VerticalLargeChange);
            this.NavigateNextGroup(data, scrollingY);
        }

        // occurs when "Page Up" is pressed in vertical mode
        // adds TimeSpan to Slot and DateSpan
        private void SelectTopPageSlot(NavigationData data)
        {
            // Leaves the selection untouched when either scrolling service cannot be resolved.
            if (this.ScrollingService == null || this.ScrollingSettings == null)
            {
                return;
            }

            // The first visible slot is read before and after the scroll, and the difference
            // between the two starts is how far the page moved in time. For example, 08:00 before
            // and 04:00 after gives -4 hours, which is then added to the selected slot.
            var firstVisibleSlot = this.FirstVisibleSlot(data); this.ScrollingService.ScrollVertical(Math.Max(0, this.ScrollingSettings.VerticalOffset - this.ScrollingSettings.VerticalLargeChange));
            var visibleIndex = this.FirstVisibleSlot(data);
            var visibleIndexTimeSpan = visibleIndex.Start - firstVisibleSlot.Start;

            var currentSelectedSlot = this.EnsureSelectedSlot(data);

            if (currentSelectedSlot != null && this.SlotSelectionService != null)
            {
                // Start and End move by the same span, so the slot keeps its duration.
                currentSelectedSlot.Start = currentSelectedSlot.Start.Add(visibleIndexTimeSpan);
                currentSelectedSlot.End = currentSelectedSlot.End.Add(visibleIndexTimeSpan);
                this.SlotSelectionService.SetSelection(currentSelectedSlot);
            }
        }

        // occurs when "Page Down" is pressed in vertical mode
        // adds TimeSpan to Slot and DateSpan
        private void SelectBottomPageSlot(NavigationData data)
        {
            if (this.ScrollingService == null || this.ScrollingSettings == null)
            {
                return;
            }

            // Same measurement as page up, but scrolling forward, so the span is usually positive.
            var firstVisibleSlot = this.FirstVisibleSlot(data);
            this.ScrollingService.ScrollVertical(Math.Min(this.ScrollingSettings.ExtentHeight, this.ScrollingSettings.VerticalOffset + this.ScrollingSettings.VerticalLargeChange));
            var visibleIndex = this.FirstVisibleSlot(data);
            var visibleIndexTimeSpan = visibleIndex.Start - firstVisibleSlot.Start;

            var currentSelectedSlot = this.EnsureSelectedSlot(data);

            if (currentSelectedSlot != null && this.SlotSelectionService != null)
            {
                currentSelectedSlot.Start = currentSelectedSlot.Start.Add(visibleIndexTimeSpan);
                currentSelectedSlot.End = currentSelectedSlot.End.Add(visibleIndexTimeSpan);
                this.SlotSelectionService.SetSelection(currentSelectedSlot);
            }
        }

        /// <summary>
        /// Returns the timeruler tick whose range contains the time after PositioningHelper
        /// normalizes it. Both bounds are inclusive, so a time exactly on a boundary matches the
        /// first such tick in iteration order. Returns null when no tick contains the time.
        /// </summary>
        private IDateSpan GetIntervalPerTime(NavigationData data, DateTime time)
        {
            var iterationProvider = data.ServiceProvider.GetServiceOrThrow<TimerulerIterationService>();
            DateTime normalizedTime = this.PositioningHelper.GetTimeToCompareWithIndexTree(time);
            return iterationProvider.GetTicks().FirstOrDefault(t => t.Start <= normalizedTime && t.End >= normalizedTime);
        }

        private IDateSpan FirstVisibleSlot(NavigationData data)
        {
            // When the view is scrolled, the probe uses Y = 1 with X set to cancel the horizontal
            // offset. At zero vertical offset it probes the origin instead.
            Point offset = this.ScrollingSettings.VerticalOffset > 0 ? new Point(-this.ScrollingSettings.HorizontalOffset, 1) : new Point(0, 0);
            DateTime currentTime = this.PositioningHelper.GetTimeForPoint(offset);
            return this.GetIntervalPerTime(data, currentTime);
        }

        private void NavigateStart(NavigationData data)
        {
            this.NavigateFirstSlot(data);
        }

        private void NavigateEnd(NavigationData data)
        {
            this.NavigateLastSlot(data);
        }

        /// <summary>
        /// Mirrors page up: in horizontal orientation it moves by group, otherwise it shifts the
        /// slot forward by the scrolled time.
        /// </summary>
        private void NavigatePageDown(NavigationData data)
        {
            if (IsHorizontal(data))
            {
                this.SelectLastVisibleGroup(data);
            }
            else
            {
                this.SelectBottomPageSlot(data);
            }
        }

        /// <summary>
        /// In horizontal orientation, left and right move along time and up and down move across
        /// groups. Vertical orientation swaps these two roles.
        /// </summary>
        private void NavigateLeft(NavigationData data)
        {
            if (IsHorizontal(data))
            {
                this.NavigateSlot(data, false, false);
            }
            else
            {
                this.NavigateSlot(data, false, true);
            }
        }

        private void NavigateUp(NavigationData data)
        {
            if (IsHorizontal(data))
            {
                this.NavigateSlot(data, false, true);
            }
            else
            {
                this.NavigateSlot(data, false, false);
            }
        }

        private void NavigateRight(NavigationData data)
        {
            if (IsHorizontal(data))
            {
                this.NavigateSlot(data, true, false);
            }
            else
            {
                this.NavigateSlot(data, true, true);
            }
        }

        private void NavigateDown(NavigationData data)
        {
            if (IsHorizontal(data))
            {
                this.NavigateSlot(data, true, true);
            }
            else
            {
                this.NavigateSlot(data, true, false);
            }
        }

        /// <summary>
        /// Does nothing when there is no slot to start from or no neighbouring slot. Otherwise it
        /// selects the neighbour and scrolls it into view.
        /// </summary>
        private void NavigateSlot(NavigationData data, bool isForward, bool isByGroup)
        {
            Slot currentSlot = this.EnsureSelectedSlot(data);
            if (currentSlot != null)
            {
                Slot newSlot = this.GetNextSlot(data, currentSlot, isForward, isByGroup);

                if (newSlot != null)
                {
                    this.SlotSelectionService.SetSelection(newSlot);
                    this.ScrollingService.ScrollIntoView(newSlot);
                }
            }
        }

        /// <summary>
        /// Selects the first slot from the iteration service and scrolls so that the slot's start
        /// is shown.
        /// </summary>
        private void NavigateFirstSlot(NavigationData data)
        {
            var slotIterationService = data.ServiceProvider.GetServiceOrThrow<ISlotIterationService>();
            Slot firstSlot = slotIterationService.GetSlots().FirstOrDefault();

            if (firstSlot != null)
            {
                this.SlotSelectionService.SetSelection(firstSlot);
                this.ScrollingService.ScrollIntoView(firstSlot, scrollToStart: true);
            }
        }

        /// <summary>
        /// Mirrors NavigateFirstSlot, using the last slot from the iteration and scrolling without
        /// scrollToStart.
        /// </summary>
        private void NavigateLastSlot(NavigationData data)
        {
            var slotIterationService = data.ServiceProvider.GetServiceOrThrow<ISlotIterationService>();
            Slot firstSlot = slotIterationService.GetSlots().LastOrDefault();

            if (firstSlot != null)
            {
                this.SlotSelectionService.SetSelection(firstSlot);
                this.ScrollingService.ScrollIntoView(firstSlot);
            }
        }

        /// <summary>
        /// Returns the selected slot if there is one. Otherwise it builds a slot covering the first
        /// selected appointment, or the current appointment when that lookup yields null. Returns
        /// null when neither exists.
        /// </summary>
        private Slot EnsureSelectedSlot(NavigationData data)
        {
            var slotSelectionService = data.ServiceProvider.GetService<SlotSelectionService>();
            var appointmentSelectionService = data.ServiceProvider.GetService<AppointmentSelectionService>();
            var selectionAndCurrency = data.ServiceProvider.GetService<ISelectionAndCurrency>();

            if (slotSelectionService.GetSelection() == null)
            {
                var currentAppointment = appointmentSelectionService.GetSelection().FirstOrDefault().GetAppointment() ?? selectionAndCurrency.CurrentAppointment;
                if (currentAppointment == null)
                {
                    return null;
                }

                var result = new Slot(currentAppointment);
                // Only the first resource of each resource type is kept. For example, Room A, Room
                // B and Person X become Room A and Person X.
                result.Resources.AddRange(this.GetResourcesWithUniqueType(currentAppointment.Resources.OfType<IResource>()));
                return result;
            }

            return slotSelectionService.GetSelection();
        }

        /// <summary>
        /// Lazily yields resources in input order, skipping any whose ResourceType string has
        /// already been seen. Type names are compared with default string equality, which is
        /// case-sensitive.
        /// </summary>
        private IEnumerable<IResource> GetResourcesWithUniqueType(IEnumerable<IResource> resources)
        {
            var uniqueTypes = new List<string>();
            foreach (var resource in resources)
            {
                if (uniqueTypes.Contains(resource.ResourceType))
                {
                    continue;
                }

                uniqueTypes.Add(resource.ResourceType);
                yield return resource;
            }
        }

        /// <summary>
        /// When moving by group, the candidates are the slots at the same time; otherwise all slots
        /// are candidates. TakeAfter with the intersection test picks from these, and
        /// FirstOrDefault yields null when none remain.
        /// </summary>
        private Slot GetNextSlot(NavigationData data, Slot slot, bool isForward, bool isByGroup)
        {
            var slotIterationService = data.ServiceProvider.GetServiceOrThrow<ISlotIterationService>();
            var timeSpan = isByGroup ? slotIterationService.GetSlotsAtTime(slot) : slotIterationService.GetSlots();
            // Reversing the candidates lets the same search run backward.
            if (!isForward)
            {
                timeSpan = timeSpan.Reverse();
            }

            Slot resultSlot = timeSpan.TakeAfter(s => IntersectsWithEachOther(data, s, slot)).FirstOrDefault();
            return resultSlot;
        }

        /// <summary>
        /// Two slots match when either is part of the other under the grouping resource types, so
        /// the test does not depend on argument order.
        /// </summary>
        private bool IntersectsWithEachOther(NavigationData data, Slot slot1, Slot slot2)
        {
            var groupingSettings = data.ServiceProvider.GetServiceOrThrow<IGroupingConfigurationSettings>();
            return AppointmentsHelper.IsPartOf(slot1, slot2, groupingSettings.GroupByResourceTypes) || AppointmentsHelper.IsPartOf(slot2, slot1, groupingSettings.GroupByResourceTypes);
        }

        private void NavigateToNextAppointment(NavigationData data)
        {
            this.ChangeSelectedAppointmentWithKeyboard(data, true);
        }

        private void NavigateToPreviousAppointment(NavigationData data)
        {
            this.ChangeSelectedAppointmentWithKeyboard(data, false);
        }

        /// <summary>
        /// Asks NavigationData for the neighbouring occurrence and selects it, or its master. Does
        /// nothing when no occurrence is found.
        /// </summary>
        private void ChangeSelectedAppointmentWithKeyboard(NavigationData data, bool isForward)
        {
            var selectionService = data.ServiceProvider.GetService<AppointmentSelectionService>();
            Occurrence item = data.GetNextOccurrence(isForward);
            if (item != null)
            {
                IOccurrence occurrenceOrMaster = item;
                // An exception occurrence is selected through its master.
                if (item.State == RecurrenceState.Exception)
                {
                    occurrenceOrMaster = item.GetMaster();
                }

                selectionService.SetSelection(occurrenceOrMaster);
                // Scrolling targets the occurrence itself rather than the master, so the view
                // shows the occurrence's own time.
                this.ScrollingService.ScrollIntoView(item);
            }
        }
    }
}
