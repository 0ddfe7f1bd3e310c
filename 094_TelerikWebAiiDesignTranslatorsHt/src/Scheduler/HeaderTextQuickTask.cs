/*
 * Reads a scheduler's header text during Initialize and wraps it in a
 * HeaderTextVerificationDescriptor from GetTask, with DisplayMessage quoting the captured text.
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
	public class HeaderTextQuickTask : RadControlQuickTask
	{
        private String text;
        override protected string DisplayMessage
        {
            get 
            {
                return String.Format("header text is '{0}'.", text);
            }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // This overload also passes the control name "RadScheduler", unlike the sibling quick
            // tasks, which call the one-argument form.
            base.Initialize(currentElement, "RadScheduler");

            RadScheduler radScheduler = this.ControlElement.As<RadScheduler>();
            // The text is captured before the advanced-form check, so it is stored even when
            // Initialize then returns false.
            this.text = radScheduler.HeaderText;
            return !radScheduler.AdvancedFormVisible;
        }

        public override AutomationDescriptor GetTask()
        {
            return new HeaderTextVerificationDescriptor(this.ControlElement, this.text);
        }
	}
}
