/*
 * Captures whether a scheduler's inline edit form is showing and turns that flag into an
 * InlineEditFormVisibleVerificationDescriptor. Initialize must run before GetTask, since GetTask
 * passes the captured isVisible.
 */
using System;

using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;

using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
	public class InlineFormQuickTask : RadControlIsOrIsNotQuickTask
	{
        private bool isVisible;
        override protected string DisplayMessage
        {
            get
            {
                return String.Format("inline form is '{0}'", this.isVisible ? "visible" : "not visible");
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new InlineEditFormVisibleVerificationDescriptor(ControlElement, isVisible);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadScheduler radScheduler = ControlElement.As<RadScheduler>();

            // While the advanced form is open, this returns false before the inline form flag is
            // read.
            if (radScheduler.AdvancedFormVisible)
                return false;

            this.isVisible = radScheduler.InlineFormVisible;

            // Returning the flag means true comes back only when the inline form is visible, even
            // though DisplayMessage can also word the hidden case.
            return isVisible;
        }
	}
}
