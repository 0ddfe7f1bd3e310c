/*
 * Quick task that proposes an "is selected" verification for the pager's currently selected page.
 * Initialize captures the selected page from the live control and fixes the expectation to true.
 * GetTask then builds the matching KendoUIPageSelectedVerificationDescriptor from those two
 * values, so Initialize must run first.
 */
using Telerik.TestStudio.Translators.KendoUI.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common.Design.ProjectModel;
using Telerik.TestingFramework.Controls.KendoUI;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.Common;

namespace Telerik.TestStudio.Translators.KendoUI.Pager
{
    public class PageSelectedQuickTask : KendoUIQuickTask
    {
        private bool value;
        private string page;

        protected override string DisplayMessage
        {
            get { return string.Format("Page '{0}' {1} selected", this.page, value ? "is" : "is not"); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call sets ControlElement, which the next line converts to a KendoPager.
            base.Initialize(currentElement);
            KendoPager control = this.ControlElement.As<KendoPager>();
            // Always proposes the positive form, so the message reads "Page 'x' is selected".
            this.value = true;
            this.page = control.SelectedPage;

            // Always reports the task as applicable.
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new KendoUIPageSelectedVerificationDescriptor(this.ControlElement, this.value, this.page);
        }
    }
}
