 using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Class that represends a AppointmentsPanel control.
    /// </summary>
    public class AppointmentsPanel : Control, IAppointmentsPanel
    {
        /// <summary>
        /// Cached on first read of GroupHeaders and cleared only by AssignReference, so headers
        /// added or removed later are not seen until the reference changes.
        /// </summary>
        private IList<IGroupHeader> groupHeaders;

        /// <summary>
        /// Cached the same way as groupHeaders; holds only items that were visible when the list
        /// was built.
        /// </summary>
        private IList<IAppointmentItem> appointmentItems;

        public AppointmentsPanel()
        {

        }

        /// <summary>
        /// Reassigns any properties that need to be re-evaluated when a Reference has been changed
        /// </summary>
        /// <param name="reference"></param>
        public override void AssignReference(AutomationReference reference)
        {
            // The base call must run first so that the caches cleared below are rebuilt against
            // the new reference on next access.
            base.AssignReference(reference);
            groupHeaders = null;
            appointmentItems = null;
        }

        #region Properties

        /// <summary>
        /// Gets the GroupHeader instances that are a part of the current Rad Scheduler View.
        /// </summary>
        public IList<IGroupHeader> GroupHeaders
        {
            get
            {
                // Null means not yet built or invalidated by AssignReference; an empty list is a
                // valid cached result and is not rebuilt.
                if (groupHeaders == null)
                {
                    //Get all GroupHeaders of the Appointments Panel.
                    this.Refresh();
                    IList<GroupHeader> timeRulerBasisItems = this.Find.AllByType<GroupHeader>();
                    groupHeaders = new List<IGroupHeader>();
                    foreach (GroupHeader item in timeRulerBasisItems)
                    {
                        groupHeaders.Add(item);
                    }
                }
                return groupHeaders;
            }
        }

        /// <summary>
        /// Gets the AppointmentItem instances that are a part of the current Rad Scheduler View.
        /// </summary>
        public IList<IAppointmentItem> AppointmentItems
        {
            get
            {
                // Same caching rule as GroupHeaders: built once, then reused until AssignReference
                // clears it.
                if (appointmentItems == null)
                {
                    //Get all visible AppointmentItems of the Appointments Panel.
                    this.Refresh();
                    IList<AppointmentItem> appointments = this.Find.AllByType<AppointmentItem>();
                    appointmentItems = new List<IAppointmentItem>();
                    foreach (AppointmentItem appointment in appointments)
                    {
                        // Items that are in the tree but not shown are skipped, so a subject that
                        // only exists on a hidden item returns nothing.
                        if (appointment.IsVisible)
                        {
                            appointmentItems.Add(appointment);
                        }
                    }
                }
                return appointmentItems;
            }
        }
        #endregion

        /// <summary>
        /// Returns the first AppointmentItem that matches the text provided.
        /// </summary>
        /// <param name="subject">The subject property of the appointment.</param>
        /// <param name="isExactMatch">Set to True to match Subject exactly, otherwise set to False to match what contains the Subject.</param>
        /// <returns>Returns the first AppointmentItem corrensponding to the provided String.</returns>
        public IAppointmentItem GetAppointmentBySubject(string subject, bool isExactMatch)
        {
            if (isExactMatch)
            {
                // Returns null when no appointment matches; callers must check before use.
                return AppointmentItems.Where<IAppointmentItem>(appointment => appointment.Subject == subject).FirstOrDefault<IAppointmentItem>();
            }
            else
            {
                // Contains is case-sensitive and ordinal, so "meet" does not match "Meeting"; an
                // empty subject matches every item, and a null subject throws.
                return AppointmentItems.Where<IAppointmentItem>(appointment => appointment.Subject.Contains(subject)).FirstOrDefault<IAppointmentItem>();
            }
        }

        /// <summary>
        /// Returns all AppointmentItems that match the text provided.
        /// </summary>
        /// <param name="text">The subject property of the appointment.</param>
        /// <param name="isExactMatch">Set to True to match Subject exactly, otherwise set to False to match what contains the Subject.</param>
        /// <returns>Returns all AppointmentItems corrensponding to the provided String.</returns>
        public IList<IAppointmentItem> GetAllAppointmentsBySubject(string text, bool isExactMatch)
        {
            if (isExactMatch)
            {
                // Always returns a list, empty when nothing matches, never null.
                return AppointmentItems.Where<IAppointmentItem>(appointment => appointment.Subject == text).ToList();
            }
            else
            {
                // With an empty text every cached appointment is returned.
                return AppointmentItems.Where<IAppointmentItem>(appointment => appointment.Subject.Contains(text)).ToList();
            }
        }

        /// <summary>
        /// Returns the first GroupHeader that matches the text provided.
        /// </summary>
        /// <param name="text">Text of the GroupHeader.</param>
        /// <param name="isExactMatch">Set to True to match text exactly, otherwise set to False to match what contains the text.</param>
        /// <returns>Returns the first GroupHeader corrensponding to the provided String.</returns>
        public IGroupHeader GetGroupHeaderByText(string text, bool isExactMatch)
        {
            if (isExactMatch)
            {
                // Returns null when no header matches.
                return GroupHeaders.Where<IGroupHeader>(header => header.Text == text).FirstOrDefault<IGroupHeader>();
            }
            else
            {
                // A null text throws from Contains; an empty text matches the first header.
                return GroupHeaders.Where<IGroupHeader>(header => header.Text.Contains(text)).FirstOrDefault<IGroupHeader>();
            }
        }

        /// <summary>
        /// Returns all GroupHeader that match the text provided.
        /// </summary>
        /// <param name="text">Text of the GroupHeader.</param>
        /// <param name="isExactMatch">Set to True to match text exactly, otherwise set to False to match what contains the text.</param>
        /// <returns>Returns all GroupHeader corrensponding to the provided String.</returns>
        public IList<IGroupHeader> GetAllGroupHeadersByText(string text, bool isExactMatch)
        {
            if (isExactMatch)
            {
                return GroupHeaders.Where<IGroupHeader>(header => header.Text == text).ToList();
            }
            else
            {
                // Always returns a new list; changes to it do not affect the cached GroupHeaders.
                return GroupHeaders.Where<IGroupHeader>(header => header.Text.Contains(text)).ToList();
            }
        }
    }
}
