/*
 * Reads a RadWindow's status text during Initialize, shows it in the display message, and builds a
 * status verification descriptor from that captured text.
 */
using System;

namespace Telerik.WebAii.Design.Translators.Html.Window
{
    public class StatusQuickTask : Common.RadControlQuickTask
    {
        /// <summary>
        /// Null until Initialize runs, so DisplayMessage reads "status is empty." before then.
        /// </summary>
        private string status;

        protected override string DisplayMessage
        {
            get
            {
                // Null and empty strings are treated alike, so a status of "" and an unread status
                // both give the same message.
                if (!String.IsNullOrEmpty(status))
                {
                    return String.Format("status is '{0}'.", status);
                }
                else
                {
                    return "status is empty.";
                }
            }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            // Get the actual C# object on which all of the automation is based
            Telerik.WebAii.Controls.Html.RadWindow radWindow = ControlElement.As<Telerik.WebAii.Controls.Html.RadWindow>();

            // Store it's current value
            this.status = radWindow.Status;

            // Always reports success, even when the status is null or empty.
            return true;
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // The stored status goes to the descriptor as is, so it may be null or empty.
            return new StatusVerificationDescriptor(this.ControlElement, this.status);
        }
    }
}
