/*
 * Captures a scheduler's visible modal dialog together with its title, and GetTask wraps both in a
 * SchedulerModalDialogVisibleVerificationDescriptor. Initialize has to succeed first, because
 * title is filled only on its final path.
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
	public class ModalDialogVisibleQuickTask : RadControlIsOrIsNotQuickTask
	{
        private bool isVisible;
        /// <summary>
        /// Set only when the dialog is visible; GetTask passes it along with isVisible.
        /// </summary>
        private string title;

        override protected string DisplayMessage
        {
            get
            {
                return String.Format("modal dialog is '{0}'", this.isVisible ? "visible" : "not visible");
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new SchedulerModalDialogVisibleVerificationDescriptor(ControlElement, isVisible, title);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadScheduler radScheduler = ControlElement.As<RadScheduler>();
            if (radScheduler.AdvancedFormVisible)
                return false;

            this.isVisible = radScheduler.IsVisibleModalDialog;

            // A hidden dialog returns false before the title is read, so a successful Initialize
            // always holds isVisible true.
            if (!this.isVisible)
                return false;

            this.title = radScheduler.ModalDialogTitle;

            return true;
        }
	}
}
