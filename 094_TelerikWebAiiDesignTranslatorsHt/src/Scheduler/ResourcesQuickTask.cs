/*
 * Reads the scheduler's resource types as one string and offers it to a
 * SchedulerResourcesVerificationDescriptor from GetTask, with DisplayMessage printing that string
 * unquoted.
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
	public class ResourcesQuickTask : RadControlIsOrIsNotQuickTask
	{
        private String resources;

        override protected string DisplayMessage
        {
            get
            {
                return String.Format("resources types are {0}", this.resources);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new SchedulerResourcesVerificationDescriptor(ControlElement, this.resources);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadScheduler radScheduler = ControlElement.As<RadScheduler>();
            // Unlike the other scheduler quick tasks, this one does not check whether the advanced
            // form is open.
            this.resources = radScheduler.ResourceTypesString;

            // A null or empty resource string gives false, so the task is only confirmed when the
            // scheduler reports at least some text.
            return !String.IsNullOrEmpty(this.resources);
        }
	}
}
