/*
 * Offers a quick check of whether a scheduler's calendar is shown. Initialize reads the live
 * RadScheduler state into isVisible, DisplayMessage words that flag, and GetTask wraps it in a
 * CalendarVisibleVerificationDescriptor.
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
	public class CalendarVisibleQuickTask :  RadControlIsOrIsNotQuickTask
	{
        private bool isVisible;

        override protected string DisplayMessage
        {
            get
            {
                return String.Format("calendar is '{0}'", this.isVisible ? "visible" : "not visible");
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new CalendarVisibleVerificationDescriptor(ControlElement, isVisible);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // The base Initialize runs first, because ControlElement is read right after it.
            base.Initialize(currentElement);

            RadScheduler radScheduler = ControlElement.As<RadScheduler>();

            // While the advanced form is open, this returns false without reading the calendar
            // flag.
            if (radScheduler.AdvancedFormVisible)
                return false;

            this.isVisible = radScheduler.CalendarVisible;

            // Returns the flag itself, so this gives true only when the calendar is visible.
            return isVisible;
        }
	}
}
