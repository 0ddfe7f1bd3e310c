using System;
using System.Windows.Forms;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadCalendar
{
    /// <summary>
    /// Quick task that offers a verification of the calendar's focused date, captured when it is
    /// initialized.
    /// </summary>
    public class FocusedDateQuickTask : RadControlQuickTask
    {
        private DateTime focusedDate;

        /// <summary>
        /// Gets the message that will be displayed to represent this quick task.
        /// </summary>
        protected override string DisplayMessage
        {
            // The short date format follows the current culture, so the text varies between
            // machines.
            get { return String.Format("focused date is '{0}'.", focusedDate.ToShortDateString()); }
        }
        
        /// <summary>
        /// This method is used by the QuickTasks engine to detect if current element has this quick action available.
        /// </summary>
        /// <param name="currentElement">The current element for which this method is being invoked to initialize.</param>
        /// <returns>Return a boolean that specifies whether this quick action can work for the current element. If this method returns false, the quick action engine ignores this action.</returns>
        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            RadCalendarHtmlControl radCalendarCtrl = currentElement.As<RadCalendarHtmlControl>();
            // Captured once here and passed unchanged to the verification.
            focusedDate = radCalendarCtrl.FocusedDate;

            return true;
        }

        /// <summary>
        /// Gets the QuickTaskDescriptor for this QuickTask.
        /// </summary>
        /// <returns>Returns the QuickTaskDescriptor for this QuickTask.</returns>
        public override AutomationDescriptor GetTask()
        {
            return new FocusedDateVerificationDescriptor(ControlElement, focusedDate);
        }
    }
}
