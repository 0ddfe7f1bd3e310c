namespace Telerik.WebAii.Design.Translators.Html.PanelBar
{
    using Common;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Html;

    /// <summary>
    /// Offers a panel bar item's index as the expected value of an item index step.
    /// </summary>
    public class ItemIndexQuickTask : RadControlQuickTask
    {
        private string itemText;
        private int itemIndex;

        protected override string DisplayMessage
        {
            get { return string.Format("'{0}' index is '{1}'", itemText, itemIndex); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadPanelBarItem item = ControlElement.As<RadPanelBarItem>();
            itemIndex = item.Index;
            itemText = item.Text;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new PanelBarItemIndexVerificationDescriptor(ControlElement, itemIndex, itemText);
        }
    }

    /// <summary>
    /// Offers the count of a panel bar item's direct children (0 for a leaf) as the expected value
    /// of a children count step.
    /// </summary>
    public class PanelBarItemChildrenCount : RadControlQuickTask
    {
        private string itemText;
        private int count;

        protected override string DisplayMessage
        {
            get { return string.Format("'{0}' items count is '{1}'", itemText, count); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadPanelBarItem item = ControlElement.As<RadPanelBarItem>();
            itemText = item.Text;
            count = item.Items.Count;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new PanelBarItemChildrenCountVerificationDescriptor(ControlElement, count, itemText);
        }
    }

    /// <summary>
    /// Offers a panel bar item's navigate URL as the expected value of a navigate URL step.
    /// </summary>
    public class PanelBarItemNavigateUrlQuickTask : RadControlQuickTask
    {
        private string itemText;
        private string navigateUrl;

        protected override string DisplayMessage
        {
            get { return string.Format("'{0}' navigate URL is '{1}'", itemText, navigateUrl); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadPanelBarItem item = ControlElement.As<RadPanelBarItem>();
            itemText = item.Text;
            navigateUrl = item.NavigateUrl;
            // An item without a URL offers no check.
            return !string.IsNullOrEmpty(navigateUrl);
        }

        public override AutomationDescriptor GetTask()
        {
            return new PanelBarItemNavigateUrlVerificationDescriptor(ControlElement, navigateUrl, itemText);
        }
    }
}
