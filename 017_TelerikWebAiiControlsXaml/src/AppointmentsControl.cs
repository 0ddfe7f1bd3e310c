/*
 * Wraps a scheduler region that shows time slots and appointments, so tests can find slots by day
 * number and appointments by subject, then drag, resize or delete them. TimeSlots and Appointments
 * are built on first read and cached in two fields, and AssignReference clears both so the next
 * read scans the tree again. Drag, resize and delete pick an appointment by subject and by its
 * zero-based index among same-subject matches, act on it, then call Refresh. Deletes also confirm
 * the dialog that appears, by finding a RadWindow in the application tree and clicking its "Ok"
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;

    /// <summary>
    /// Find an RadScheduler.AppointmentsControl telerik control.
    /// </summary>
    public class AppointmentsControl : ArtOfTest.WebAii.Silverlight.UI.Control
    {
        /// <summary>
        /// Filled by TimeSlots; stays null until the first read and after AssignReference.
        /// </summary>
        private IList<TimeSlotItem> timeSlots;
        /// <summary>
        /// Filled by Appointments; it is cleared at the same points as timeSlots.
        /// </summary>
        private IList<Scheduler.AppointmentItem> appointments;

        #region Public Properties
        /// <summary>
        /// Returns the time slots of the control.
        /// </summary>
        public IList<TimeSlotItem> TimeSlots
        {
            get
            {
                if (timeSlots == null)
                {
                    // The list is assigned before the grid lookup, so when no grid is found an
                    // empty list is still cached and later reads do not search again.
                    timeSlots = new List<TimeSlotItem>();
                    var grid = TimeSlotGrid;
                    if (grid != null)
                    {
                        foreach (FrameworkElement child in grid.Children)
                        {
                            // Every child of the grid is cast to TimeSlotItem, without any
                            // filtering.
                            timeSlots.Add(child.CastAs<TimeSlotItem>());
                        }
                    }
                }
                return timeSlots;
            }
        }
        /// <summary>
        /// Returns the visible appointments of the control.
        /// </summary>
        public IList<Scheduler.AppointmentItem> Appointments
        {
            get
            {
                if (appointments == null)
                {
                    appointments = new List<Scheduler.AppointmentItem>();
                    var panel = Find.ByType("VirtualizedAppointmentPanel");
                    // A clipped panel counts as not visible and leaves the list empty. Clipped
                    // children are also skipped, so only unclipped items are counted as visible
                    // appointments.
                    if (panel != null && panel.Clip == null)
                    {
                        foreach (FrameworkElement child in panel.Children)
                        {
                            if (child.Clip == null)
                            {
                                appointments.Add(child.CastAs<Scheduler.AppointmentItem>());
                            }
                        }
                    }
                }
                return appointments;
            }
        }
        #endregion

        #region Private Properties
        private RadUniformGrid TimeSlotGrid
        {
            get { return Find.ByName("PART_TimeSlotItemsControl").Find.ByType<RadUniformGrid>(); }
        }
        #endregion

        #region Public Methods
        public override void AssignReference(AutomationReference reference)
        {
            // The base class rebinds first. Clearing both caches afterwards makes the next read of
            // TimeSlots or Appointments rescan the new element.
            base.AssignReference(reference);
            timeSlots = null;
            appointments = null;
        }
        /// <summary>
        /// Opens the day of the time slot with the given day number.
        /// </summary>
        public void OpenDay(int day, int occurrence)
        {
            GetDayTimeSlotItem(day, occurrence).OpenDay();
        }
        /// <summary>
        /// Selects the time slot with the given day number.
        /// </summary>
        public void SelectDay(int day, int occurrence)
        {
            GetDayTimeSlotItem(day, occurrence).Select();
        }
        /// <summary>
        /// Drags an appointment to the time slot with the given index.
        /// </summary>
        public void DragAppointmentToTimeSlot(string appSubject, int index, int slotIndex)
        {
            // The index is zero-based among the appointments with this subject, in Appointments
            // order. For example, index 1 is the second match, and an index past the last match
            // throws ArgumentOutOfRangeException.
            GetAppointmentsBySubject(appSubject)[index].DragToTimeSlot(slotIndex);
            Refresh();
        }
        /// <summary>
        /// Drags an appointment to the time slot with the given day number.
        /// </summary>
        public void DragAppointmentToTimeSlotDay(string appSubject, int appIndex, int slotDay, int occurrence)
        {
            GetAppointmentsBySubject(appSubject)[appIndex].DragToTimeSlotDay(slotDay, occurrence);
            Refresh();
        }
        /// <summary>
        /// Drags an appointment to the given time slot.
        /// </summary>
        public void DragAppointmentToTimeSlot(string appSubject, int appIndex, FrameworkElement timeSlot)
        {
            GetAppointmentsBySubject(appSubject)[appIndex].DragToTimeSlot(timeSlot);
            Refresh();
        }
        public TimeSlotItem GetDayTimeSlotItem(int day)
        {
            return GetDayTimeSlotItem(day, 0);
        }
        public TimeSlotItem GetDayTimeSlotItem(int day, int occurrence)
        {
            // This searches by the text content of the day number, so 7 becomes "7". The matches
            // then go through GetTimeSlots, which keeps only those inside a TimeSlotItem.
            // Occurrence chooses among several slots that show the same number.
            var slots = GetTimeSlots(Find.AllByTextContent(day.ToString()));
            if (slots.Count == 0)
            {
                throw new ArgumentException("Cannot locate day time slot with day '" + day + "'!");
            }
            int count = slots.Count;
            // Occurrence is zero-based. With two matching slots, occurrence 1 returns the second
            // slot and occurrence 2 throws.
            if (count <= occurrence)
            {
                throw new ArgumentOutOfRangeException("The passed occurence index '" + occurrence + "' is out of range of the button count '" + count + "'!");
            }
            return slots[occurrence];
        }
        public Scheduler.AppointmentItem GetAppointmentBySubject(string subject)
        {
            foreach (Scheduler.AppointmentItem appointment in Appointments)
            {
                // Equals is an exact, case-sensitive comparison. The method returns the first
                // match in Appointments order, or null if none matches.
                if (appointment.Subject.Equals(subject))
                {
                    return appointment;
                }
            }
            return null;
        }
        public IList<Scheduler.AppointmentItem> GetAppointmentsBySubject(string subject)
        {
            var result = new List<Scheduler.AppointmentItem>();
            foreach (Scheduler.AppointmentItem appointment in Appointments)
            {
                if (appointment.Subject.Equals(subject))
                {
                    result.Add(appointment);
                }
            }
            return result;
        }
        public IList<Scheduler.AppointmentItem> GetAppointmentsBySubject(string subject, int count)
        {
            // Count serves both as the list capacity and as the number of matches still wanted. A
            // negative count makes the List constructor throw. A count of 0 becomes -1 after the
            // first match and never reaches 0 again, so every match is returned.
            var result = new List<Scheduler.AppointmentItem>(count);
            foreach (Scheduler.AppointmentItem appointment in Appointments)
            {
                if (appointment.Subject.Equals(subject))
                {
                    result.Add(appointment);
                    count--;
                    if (count == 0)
                    {
                        break;
                    }
                }
            }
            return result;
        }
        public void ResizeAppointmentFromStart(string appSubject, int appIndex, int slots)
        {
            GetAppointmentsBySubject(appSubject)[appIndex].ResizeFromStart(slots);
            Refresh();
        }
        public void ResizeAppointmentFromEnd(string appSubject, int appIndex, int slots)
        {
            GetAppointmentsBySubject(appSubject)[appIndex].ResizeFromEnd(slots);
            Refresh();
        }
        public void DeleteAppointment(string appSubject)
        {
            DeleteAppointment(appSubject, 0);
        }
        /// <summary>
        /// Deletes an appointment and confirms the delete dialog.
        /// </summary>
        public void DeleteAppointment(string appSubject, int appIndex)
        {
            Scheduler.AppointmentItem appointment;
            // Index 0 takes the first match. Any other index collects up to appIndex + 1 matches
            // and takes the last one, so appIndex 2 collects three and deletes the third.
            if (appIndex == 0)
            {
                appointment = GetAppointmentBySubject(appSubject);
            }
            else
            {
                appointment = GetAppointmentsBySubject(appSubject, appIndex + 1).Last();
            }
            appointment.Delete();
            // The whole visual tree is refreshed so that the confirmation RadWindow opened by
            // Delete can be found. The window is then refreshed before its "Ok" text is searched
            // for.
            Application.VisualTree.Refresh();
            var window = Application.VisualTree.Find.ByType<RadWindow>();
            window.Refresh();
            window.Find.ByTextContent("Ok").User.Click();
            Refresh();
        }
        public void DeleteRecurringItem(string appSubject, int appIndex)
        {
            // Deleting one occurrence of a recurring appointment follows the same path as a plain
            // delete.
            DeleteAppointment(appSubject, appIndex);
        }
        /// <summary>
        /// Deletes the whole series of a recurring appointment.
        /// </summary>
        public void DeleteRecurringSeries(string appSubject, int appIndex)
        {
            // This indexes the full list of matches directly. It then picks the "Delete the
            // series." option before clicking "Ok", and does not refresh the window the way
            // DeleteAppointment does.
            GetAppointmentsBySubject(appSubject)[appIndex].Delete();
            Application.VisualTree.Refresh();
            var window = Application.VisualTree.Find.ByType<RadWindow>();
            window.Find.ByTextContent("Delete the series.").User.Click();
            window.Find.ByTextContent("Ok").User.Click();
            Refresh();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Each text element is mapped to its nearest TimeSlotItem ancestor, and elements without
        /// one are dropped. Search order is kept, and two matches inside the same slot add that
        /// slot twice.
        /// </summary>
        private static IList<TimeSlotItem> GetTimeSlots(IList<FrameworkElement> textBlocks)
        {
            IList<TimeSlotItem> result = new List<TimeSlotItem>();
            foreach (FrameworkElement textBlock in textBlocks)
            {
                TimeSlotItem slot = textBlock.Parent<TimeSlotItem>();
                if (slot != null)
                {
                    result.Add(slot);
                }
            }
            return result;
        }
        #endregion
    }
}
