/*
 * Wraps the scheduler panel that hosts appointments and group headers, and offers lookups of them
 * by subject or header text. Both collections are built lazily on first access after a tree
 * refresh. They stay cached until AssignReference binds the wrapper to a new element, which clears
 * them. Every query method filters the cached lists, so results show the UI as it was when the
 * cache was filled, not as it is now.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using Control = ArtOfTest.WebAii.Controls.Xaml.Wpf.Control;
using Grid = ArtOfTest.WebAii.Controls.Xaml.Wpf.Grid;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class AppointmentsPanel : Control, IAppointmentsPanel
    {
        /// <summary>
        /// Both caches use null to mean not built for the current reference; AssignReference resets
        /// them to null and the matching getter rebuilds on the next access.
        /// </summary>
        private IList<IGroupHeader> groupHeaders;
        private IList<IAppointmentItem> appointmentItems;

        public AppointmentsPanel() : base() { }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            groupHeaders = null;
            appointmentItems = null;
        }

        #region IAppointmentsPanel Members

        public IList<IGroupHeader> GroupHeaders
        {
            get
            {
                if (groupHeaders == null)
                {
                    // Refreshing before the search makes the cache reflect the current visual tree
                    // rather than an older snapshot.
                    Refresh();
                    var headerElements = Find.AllByType<GroupHeader>();
                    groupHeaders = new List<IGroupHeader>();
                    foreach (var element in headerElements)
                    {
                        groupHeaders.Add(element);
                    }
                }
                return groupHeaders;
            }
        }

        public IList<IAppointmentItem> AppointmentItems
        {
            get
            {
                if (appointmentItems == null)
                {
                    Refresh();
                    var tempAppointmentItems = Find.AllByType<AppointmentItem>();
                    appointmentItems = new List<IAppointmentItem>();
                    foreach (var item in tempAppointmentItems)
                    {
                        // Only visible items are kept, so an appointment that exists in the tree
                        // but is hidden is missing from the list and from every subject lookup.
                        if(item.IsVisible)
                        appointmentItems.Add(item);
                    }
                }
                return appointmentItems;
            }
        }
        
        public IAppointmentItem GetAppointmentBySubject(string subject, bool isExactMatch)
        {
            // Exact mode compares with ==, while partial mode uses Contains, which is
            // case-sensitive. For example, the subject "Meeting" matches "Team Meeting" only when
            // isExactMatch is false. Returns null when nothing matches.
            return isExactMatch ? AppointmentItems.Where(appointment => appointment.Subject == subject).FirstOrDefault() :
                                  AppointmentItems.Where(appointment => appointment.Subject.Contains(subject)).FirstOrDefault();
        }

        public IList<IAppointmentItem> GetAllAppointmentsBySubject(string text, bool isExactMatch)
        {
            return isExactMatch ? AppointmentItems.Where(appointment => appointment.Subject == text).ToList() :
                                  AppointmentItems.Where(appointment => appointment.Subject.Contains(text)).ToList();
        }

        public IGroupHeader GetGroupHeaderByText(string text, bool isExactMatch)
        {
            return isExactMatch ? GroupHeaders.Where(header => header.Text == text).FirstOrDefault() :
                                  GroupHeaders.Where(header => header.Text.Contains(text)).FirstOrDefault();
        }

        public IList<IGroupHeader> GetAllGroupHeadersByText(string text, bool isExactMatch)
        {
            return isExactMatch ? GroupHeaders.Where(header => header.Text == text).ToList() :
                                  GroupHeaders.Where(header => header.Text.Contains(text)).ToList();
        }

        #endregion
    }
}
