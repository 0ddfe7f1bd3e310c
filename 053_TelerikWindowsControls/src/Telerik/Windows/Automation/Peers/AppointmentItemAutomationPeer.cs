/*
 * Exposes one appointment item to UI Automation as a list item that can be invoked, scrolled into
 * view and selected. Selection and scrolling go through the owning schedule view. AddToSelection
 * and RemoveFromSelection change its SelectedAppointments, and ScrollIntoView and Invoke hand the
 * item's appointment to it. Select instead sets the item's own IsSelected flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Automation.Peers
{
    public class AppointmentItemAutomationPeer : AutomationPeerBase<AppointmentItem>, IScrollItemProvider, ISelectionItemProvider, IInvokeProvider
    {
        public AppointmentItemAutomationPeer(AppointmentItem owner) : base(owner) { }

        #region ISelectionItemProvider
        /// <summary>
        /// Reports the schedule view's peer as the container, creating that peer if needed. It
        /// returns null when CreatePeerForElement yields none.
        /// </summary>
        public IRawElementProviderSimple SelectionContainer
        {
            get 
            {
                var schVew = UIElementAutomationPeer.CreatePeerForElement(this.Scheduler);
                if (schVew != null)
                {
                    return ProviderFromPeer(schVew);
                }
                return null;
            }
        }
        public bool IsSelected
        {
            get
            {
                return this.CurrentOwner.IsSelected;
            }
        }

        #endregion
        private ScheduleViewBase Scheduler
        {
            get
            {
                return CurrentOwner.ScheduleView;
            }
        }

        public override object GetPattern(PatternInterface patternInterface)
        {
            switch (patternInterface)
            {
                // All three supported patterns are served by this peer itself; any other request
                // falls back to the base class.
                case PatternInterface.Invoke:
                case PatternInterface.ScrollItem:
                case PatternInterface.SelectionItem:
                    return this;
            }

            return base.GetPattern(patternInterface);
        }

        #region IScrollItemProvider
        public void ScrollIntoView()
        {
            this.Scheduler.ScrollIntoView(this.CurrentOwner.Appointment);
        }
        #endregion

        #region ISelectionItemProvider
        public void AddToSelection()
        {
            this.Scheduler.SelectedAppointments.Add(this.CurrentOwner.Appointment);
        }
        public void RemoveFromSelection()
        {
            // Removes the appointment only when it is present, so asking to remove an unselected
            // item leaves the collection untouched.
            if (this.Scheduler.SelectedAppointments.IndexOf(this.CurrentOwner.Appointment) > -1)
            {
                this.Scheduler.SelectedAppointments.Remove(this.CurrentOwner.Appointment);
            }
        }

        public void Select()
        {
            this.CurrentOwner.IsSelected = true;
        } 
        #endregion

        /// <summary>
        /// Passes the item's appointment to the schedule view's EditWithDialog.
        /// </summary>
        public void Invoke()
        {
            this.Scheduler.EditWithDialog(this.CurrentOwner.Appointment);
        }

        protected override string GetLocalizedControlTypeCore()
        {
            return "appointment item";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.ListItem;
        }
    }
}
