/*
 * Captures the scheduler's selected view in Initialize and passes that enum value to a
 * SelectedViewVerificationDescriptor from GetTask; DisplayMessage prints the member's name.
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
	public class SelectedViewQuickTask : RadControlIsOrIsNotQuickTask
	{
        private SchedulerViewNavigationType view;
        override protected string DisplayMessage
        {
            get
            {
                // Formatting the enum with {0} prints its member identifier, not a number.
                return String.Format("selected view is '{0}'", this.view);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new SelectedViewVerificationDescriptor(ControlElement, this.view);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadScheduler radScheduler = ControlElement.As<RadScheduler>();
            // While the advanced form is open, this returns false and leaves view at its default
            // enum value.
            if (radScheduler.AdvancedFormVisible)
                return false;

            // Otherwise the live view is copied, and the method always succeeds.
            this.view = radScheduler.SelectedView;

            return true;
        }
	}
}
