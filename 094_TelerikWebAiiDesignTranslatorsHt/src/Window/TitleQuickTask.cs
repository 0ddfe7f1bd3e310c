/*
 * Reads a RadWindow's title during Initialize, shows it in the display message, and builds a title
 * verification descriptor from that captured text.
 */
using System;

namespace Telerik.WebAii.Design.Translators.Html.Window
{
    public class TitleQuickTask : Common.RadControlQuickTask
    {
        /// <summary>
        /// Null until Initialize runs, so DisplayMessage reads "title is empty." before then.
        /// </summary>
        private string title;

        protected override string DisplayMessage
        {
            get
            {
                // Null and empty titles give the same message; for example, a title of "Login"
                // gives "title is 'Login'.".
                if (!String.IsNullOrEmpty(title))
                {
                    return String.Format("title is '{0}'.", title);
                }
                else
                {
                    return "title is empty."; 
                }
            }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            // Get the actual C# object on which all of the automation is based
            Telerik.WebAii.Controls.Html.RadWindow radWindow = ControlElement.As<Telerik.WebAii.Controls.Html.RadWindow>();

            // Store it's current value
            this.title = radWindow.Title;

            // Always reports success, whatever title was read.
            return true;
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // The stored title goes to the descriptor as is, so it may be null or empty.
            return new TitleVerificationDescriptor(this.ControlElement, this.title);
        }
    }
}
