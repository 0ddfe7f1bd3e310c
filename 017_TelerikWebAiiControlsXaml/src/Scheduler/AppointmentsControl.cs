namespace Telerik.WebAii.Controls.Xaml.Scheduler
{
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    // Represents the main area where the appointments are displayed
    public class AppointmentsControl : Control
    {
        /// <summary>
        /// Both lists are built once and cached until a new reference is assigned.
        /// </summary>
        private IList<TimeSlotItem> timeSlots;
        private IList<AppointmentItem> appointments;

        #region Constructor
        public AppointmentsControl()
        {

        }
        #endregion

        #region Properties
        public IList<TimeSlotItem> TimeSlots
        {
            get 
            {
                // When the grid is missing, an empty list is cached and stays cached until the
                // reference is reassigned.
                if (this.timeSlots == null) 
                {
                    this.timeSlots = new List<TimeSlotItem>();
                    FrameworkElement timeSlotGridDirect = this.TimeSlotGrid;
                    if (timeSlotGridDirect != null)
                    {
                        foreach (FrameworkElement timeSlot in timeSlotGridDirect.Children)
                        {
                            this.timeSlots.Add(timeSlot.CastAs<TimeSlotItem>());
                        }
                    }
                }

                return this.timeSlots;
            }
        }

        public IList<AppointmentItem> Appointments
        {
            get
            {
                if (this.appointments == null)
                {
                    this.appointments = new List<AppointmentItem>();
                    // The appointment list is empty when the panel is missing or is clipped
                    // itself.
                    FrameworkElement appointmentPanel = this.Find.ByType("VirtualizedAppointmentPanel");

                    // The check Clip == null makes sure that only visible appointments 
                    // are included - ie. still in the VisualTree (VirtualizedAppointmentPanel may contain more
                    // AppointmentItems than these that are currently in the visual tree). When scrolling a time slot out of the
                    // visible area the virtualized panel does not immediately remove the control in the VisualTree - instead it does 
                    // the removal after some time.
                    if (appointmentPanel != null && appointmentPanel.Clip == null)
                    {
                        foreach (FrameworkElement appointment in appointmentPanel.Children)
                        {
                            if (appointment.Clip == null)
                            {
                                this.appointments.Add(appointment.CastAs<AppointmentItem>());
                            }
                        }
                    }
                }
                return appointments;
            }
        }

        private RadUniformGrid TimeSlotGrid
        {
            get { return this.Find.ByName("PART_TimeSlotItemsControl").Find.ByType<RadUniformGrid>(); }
        }
        #endregion

        #region Methods
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            // Clears the caches so that the next access rebuilds the lists from the new reference.
            this.timeSlots = null;
            this.appointments = null;
        }

        public void OpenDay(int day, int occurrence)
        {
            this.GetDayTimeSlotItem(day, occurrence).OpenDay();      
        }

        public void SelectDay(int day, int occurrence)
        {
            this.GetDayTimeSlotItem(day, occurrence).Select();
        }

        // As two appointments with the same text could be present within SchedulerPresenter.AppointmentsControl
        // the parameter index is used to differentiate between the two
        public void DragAppointmentToTimeSlot(string appSubject, int index, int slotIndex)
        {
            this.GetAppointmentsBySubject(appSubject)[index].DragToTimeSlot(slotIndex);
            this.Refresh();
        }

        public void DragAppointmentToTimeSlotDay(string appSubject, int appIndex, int slotDay, int occurrence)
        {
            this.GetAppointmentsBySubject(appSubject)[appIndex].DragToTimeSlotDay(slotDay, occurrence);
            this.Refresh();
        }

        // As two appointments with the same text could be present within SchedulerPresenter.AppointmentsControl
        // the parameter appIndex is used to differentiate between the two
        public void DragAppointmentToTimeSlot(string appSubject, int appIndex, FrameworkElement timeSlot)
        {
            this.GetAppointmentsBySubject(appSubject)[appIndex].DragToTimeSlot(timeSlot);
            this.Refresh();
        }

        public TimeSlotItem GetDayTimeSlotItem(int day)
        {
            return GetDayTimeSlotItem(day, 0);
        }

        public TimeSlotItem GetDayTimeSlotItem(int day, int occurrence)
        {
            // Finds every element whose text contains the day number, so "1" also matches "10" to
            // "19" and "21"; the occurrence index picks among these matches.
            IList<TimeSlotItem> timeSlots = GetTimeSlots(this.Find.AllByTextContent(day.ToString()));
            if (timeSlots.Count == 0)
            {
                throw new ArgumentException("Cannot locate day time slot with day '" + day.ToString() + "'!");
            }
            int totalTimeSlots = timeSlots.Count;
            // The occurrence index starts at 0 and must be less than the number of matches.
            if (totalTimeSlots <= occurrence)
            {
                throw new ArgumentOutOfRangeException("The passed occurence index '" + occurrence.ToString() + "' is out of range of the button count '" + totalTimeSlots.ToString() + "'!");
            }
            return (timeSlots[occurrence]);
        }

        /// <summary>
        /// Returns the first match in panel order, or null when no appointment has this subject.
        /// </summary>
        public AppointmentItem GetAppointmentBySubject(string subject)
        {
            foreach (AppointmentItem appointment in this.Appointments)
            {
                if (appointment.Subject.Equals(subject))
                {
                    return appointment;
                }
            }
            return null;
        }

        public IList<AppointmentItem> GetAppointmentsBySubject(string subject)
        {
            List<AppointmentItem> appointments = new List<AppointmentItem>();
            foreach (AppointmentItem appointment in this.Appointments)
            {
                if (appointment.Subject.Equals(subject))
                {
                    appointments.Add(appointment);
                }
            }
            return appointments;
        }

        /// <summary>
        /// Stops after count matches and may return fewer. A count of 0 or less never matches the
        /// stop condition, so every match is collected.
        /// </summary>
        public IList<AppointmentItem> GetAppointmentsBySubject(string subject, int count)
        {
            List<AppointmentItem> appointments = new List<AppointmentItem>(count);
            foreach (AppointmentItem appointment in this.Appointments)
            {
                if (appointment.Subject.Equals(subject))
                {
                    appointments.Add(appointment);

                    count--;
                    if (count == 0)
                    {
                        break;
                    }
                }
            }
            return appointments;
        }

        public void ResizeAppointmentFromStart(string appSubject, int appIndex, int slots)
        {
            this.GetAppointmentsBySubject(appSubject)[appIndex].ResizeFromStart(slots);
            this.Refresh();
        }

        public void ResizeAppointmentFromEnd(string appSubject, int appIndex, int slots)
        {
            this.GetAppointmentsBySubject(appSubject)[appIndex].ResizeFromEnd(slots);
            this.Refresh();
        }

        public void DeleteAppointment(string appSubject)
        {
            // We can call it with or without it being recurring appoint. In that case their default occurence
            // should be taken
            this.DeleteAppointment(appSubject, 0);
        }

        public void DeleteAppointment(string appSubject, int appIndex)
        {
            // We can call it with goal to delete an occurrence or a regular appointment
            // Default value of the appIndex parameter is 0, so we have currentAppointment=0
            // which is case when we go to regular appointments.
            AppointmentItem currentAppointment;
            // Index 0 uses the first match; a higher index takes the match at that position by
            // collecting index plus 1 matches.
            if (appIndex == 0)
            {
                currentAppointment = this.GetAppointmentBySubject(appSubject);
            }
            else
            {
                // Otherwise, there is an occurrence delition and the appIndex is given greater than 0
                currentAppointment = this.GetAppointmentsBySubject(appSubject, appIndex + 1).Last();
            }

            // Delete opens a confirmation window, which the steps below close by clicking Ok.
            currentAppointment.Delete();

            // After method Delete the confirmation window is opened, here we close it 

            // Refresh table to ensure window for confirmation will be opened
            this.Application.VisualTree.Refresh();
            //Refresh window to ensure button will be avalible when the click action will be invoked
            FrameworkElement window = this.Application.VisualTree.Find.ByType<RadWindow>();
            window.Refresh();
            window.Find.ByTextContent(@"Ok").User.Click();
            this.Refresh();
        }

        public void DeleteRecurringItem(string appSubject, int appIndex)
        {
            this.DeleteAppointment(appSubject, appIndex);
        }

        /// <summary>
        /// Picks the "Delete the series." option in the confirmation window before confirming.
        /// </summary>
        public void DeleteRecurringSeries(string appSubject, int appIndex)
        {
            // Appointment available for delition
            this.GetAppointmentsBySubject(appSubject)[appIndex].Delete();
            this.Application.VisualTree.Refresh();
            FrameworkElement window = this.Application.VisualTree.Find.ByType<RadWindow>();

            window.Find.ByTextContent("Delete the series.").User.Click();
            window.Find.ByTextContent(@"Ok").User.Click();
            this.Refresh();
        }

        // Filters only time slots from the list of textblocks 
        private static IList<TimeSlotItem> GetTimeSlots(IList<FrameworkElement> textBlocks)
        {
            IList<TimeSlotItem> timeSlots = new List<TimeSlotItem>();
            foreach (FrameworkElement outerTB in textBlocks)
            {
                TimeSlotItem timeSlot = outerTB.Parent<TimeSlotItem>();
                if (timeSlot != null)
                {
                    timeSlots.Add(timeSlot);
                }
            }
            return timeSlots;
        }
        #endregion
    }
}
