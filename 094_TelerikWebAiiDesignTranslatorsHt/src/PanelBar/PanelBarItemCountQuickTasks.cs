namespace Telerik.WebAii.Design.Translators.Html.PanelBar
{
    using Common;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Html;

    /// <summary>
    /// Offers the count of the panel bar's root items as the expected value of an item count step.
    /// </summary>
    public class PanelBarRootItemCountQuickTask : RadControlQuickTask
    {
        private int count;

        protected override string DisplayMessage
        {
            get { return string.Format("root item count is '{0}'.", count); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            count = ControlElement.As<RadPanelBar>().RootItems.Count;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new PanelBarItemCountVerificationDescriptor(ControlElement, count, PanelItemType.Root);
        }
    }

    /// <summary>
    /// Offers the count of all the panel bar's items as the expected value of an item count step.
    /// </summary>
    public class PanelBarAllItemCountQuickTask : RadControlQuickTask
    {
        private int count;

        protected override string DisplayMessage
        {
            get { return string.Format("all item count is '{0}'.", count); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            count = ControlElement.As<RadPanelBar>().AllItems.Count;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new PanelBarItemCountVerificationDescriptor(ControlElement, count, PanelItemType.All);
        }
    }
}
