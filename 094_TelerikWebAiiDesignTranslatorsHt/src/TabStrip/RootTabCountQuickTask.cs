namespace Telerik.WebAii.Design.Translators.Html.TabStrip
{
    using Common;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Html;

    public class RootTabCountQuickTask : RadControlQuickTask
    {
        private int count;

        protected override string DisplayMessage
        {
            get { return string.Format("root tab count is '{0}'.", count); }
        }

        /// <summary>
        /// Always offered. The count of the root tabs is captured here and becomes the expected
        /// value of the step.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadTabStrip ts = ControlElement.As<RadTabStrip>();
            count = ts.RootTabs.Count;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new TabCountVerificationDescriptor(ControlElement, count, TabType.Root);
        }
    }
}
