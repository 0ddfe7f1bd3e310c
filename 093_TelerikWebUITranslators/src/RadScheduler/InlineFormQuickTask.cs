/*
 * Records whether the scheduler's inline edit form is visible and turns that flag into an
 * InlineEditFormVisibleVerificationDescriptor for the same element. Initialize sets the flag, so
 * it has to run before DisplayMessage or GetTask read it.
 */
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadScheduler
{
    /// <summary>
    /// Represents Quick task for inline edit form visibility
    /// </summary>
    public class InlineFormQuickTask : RadControlQuickTask
    {
        private bool isVisible;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("inline form is '{0}'", isVisible ? "visible" : "not visible");
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new InlineEditFormVisibleVerificationDescriptor(ControlElement, isVisible);
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            var scheduler = currentElement.As<RadSchedulerHtmlControl>();

            // An open advanced form takes precedence: the inline form is not read and false is
            // returned.
            if (scheduler.AdvancedFormVisible)
            {
                return false;
            }

            isVisible = scheduler.InlineFormVisible;
            // True only when the inline form is visible.
            return isVisible;
        }
    }
}
