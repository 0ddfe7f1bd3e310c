/*
 * Presents the appointments area as a calendar. Its automation children are peers for every group
 * header of the owning schedule view, including nested headers.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Automation.Peers;
using System.Windows;
using Telerik.Windows.Controls;


namespace Telerik.Windows.Automation.Peers
{
    public class AppointmentsPanelAutomationPeer : AutomationPeerBase<AppointmentsPanel>
    {
        public AppointmentsPanelAutomationPeer(AppointmentsPanel owner) : base(owner) { }


        public AppointmentsPanel Panel
        {
            get
            {
                return  (AppointmentsPanel)this.Owner;
            }
        }
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Calendar;
        }

        protected override string GetLocalizedControlTypeCore()
        {
            return "appointments area";
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Without a schedule view the area reports no children.
            if (Panel.ScheduleView != null)
            {
                var groupHeaders= Panel.ScheduleView.Children.OfType<GroupHeader>()
                    .SelectMany(GetSubGroupsAndSelf);

                return groupHeaders.Select(UIElementAutomationPeer.CreatePeerForElement).ToList();
            }
            return new List<AutomationPeer>();
        }

        /// <summary>
        /// Flattens depth-first: each header comes first, followed by the headers among its
        /// Children and then their own descendants. For example, header A with child B, followed by
        /// header C, yields A, B, C.
        /// </summary>
        private static IEnumerable<GroupHeader> GetSubGroupsAndSelf(GroupHeader header)
        {
            return header.ToEnumerable().Append(header.Children.OfType<GroupHeader>().SelectMany(GetSubGroupsAndSelf));
        }
    }
}
