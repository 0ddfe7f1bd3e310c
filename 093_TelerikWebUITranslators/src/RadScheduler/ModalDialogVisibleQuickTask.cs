/*
 * Offers a quick task that records a scheduler's modal dialog as visible, together with its title,
 * and turns it into a modal dialog visibility verification descriptor. Initialize declines when
 * the advanced form is open or when no modal dialog is shown. After a true return, isVisible is
 * therefore true and title holds the dialog title, so DisplayMessage reads "modal dialog is
 * 'visible'".
 */
using System;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadScheduler
{
    public class ModalDialogVisibleQuickTask : RadControlQuickTask
    {
        private bool isVisible;
        private string title;

        protected override string DisplayMessage
        {
            get { return String.Format("modal dialog is '{0}'", this.isVisible ? "visible" : "not visible"); }
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            return new SchedulerModalDialogVisibleVerificationDescriptor(this.ControlElement, this.isVisible, this.title);
        }

        #region IQuickTask Members

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);

            RadSchedulerHtmlControl scheduler = currentElement.As<RadSchedulerHtmlControl>();
            // Returning false here declines the task while the advanced form is open, before the
            // modal dialog state is read.
            if (scheduler.AdvancedFormVisible)
            {
                return false;
            }
            this.isVisible = scheduler.IsVisibleModalDialog;
            if (!this.isVisible)
            {
                return false;
            }
            this.title = scheduler.ModalDialogTitle;

            return true;
        }

        #endregion
    }
}
