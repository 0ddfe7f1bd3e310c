/*
 * Quick task that proposes a pages-count verification using the count read from the live pager.
 * Initialize must run before GetTask, because GetTask passes the captured count into the new
 * descriptor.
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
    public class PagesCountQuickTask : KendoUIQuickTask
    {
        private int count;

        protected override string DisplayMessage
        {
            get { return string.Format("Pages count is {0}", this.count); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            KendoPager control = this.ControlElement.As<KendoPager>();
            // Snapshot of PagesCount at the moment the quick task is initialized, for example 5,
            // which becomes "Pages count is 5".
            this.count = control.PagesCount;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // Carries the captured count into the descriptor as its expected value.
            return new KendoUIPagesCountVerificationDescriptor(this.ControlElement, count);
        }
    }
}
