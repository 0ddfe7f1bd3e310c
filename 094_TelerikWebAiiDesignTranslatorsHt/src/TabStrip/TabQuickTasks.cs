namespace Telerik.WebAii.Design.Translators.Html.TabStrip
{
    using Common;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Html;

    /// <summary>
    /// Offers the count of a tab's child tabs as the expected value of a children count step.
    /// </summary>
    public class TabChildrenCount : RadControlQuickTask
    {
        private string tabText;
        private int count;

        protected override string DisplayMessage
        {
            get { return string.Format("'{0}' children's count is '{1}'", tabText, count); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new TabChildrenCountVerificationDescriptor(ControlElement, count, tabText);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "Tab");

            RadTab tab = ControlElement.As<RadTab>();
            tabText = tab.Text;
            count = tab.TabCount;
            return true;
        }
    }

    /// <summary>
    /// Offers a tab's enabled state, whichever it is, as the expectation of a state step.
    /// </summary>
    public class TabEnabledQuickTask : RadControlQuickTask
    {
        private bool isEnabled;
        private string tabText;

        protected override string DisplayMessage
        {
            get { return string.Format("'{0}' is {1}", tabText, isEnabled ? "enabled" : "disabled"); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new TabStateVerificationDescriptor(ControlElement, TabState.Enabled, isEnabled, tabText);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "Tab");

            RadTab tab = ControlElement.As<RadTab>();
            isEnabled = tab.Enabled;
            tabText = tab.Text;
            return true;
        }
    }

    /// <summary>
    /// Offers a tab's selected state, whichever it is, as the expectation of a state step.
    /// </summary>
    public class TabSelectedQuickTask : RadControlQuickTask
    {
        private bool isSelected;
        private string tabText;

        protected override string DisplayMessage
        {
            get { return string.Format("'{0}' is {1}", tabText, isSelected ? "selected" : "not selected"); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new TabStateVerificationDescriptor(ControlElement, TabState.Selected, isSelected, tabText);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "Tab");

            RadTab tab = ControlElement.As<RadTab>();
            isSelected = tab.Selected;
            tabText = tab.Text;
            return true;
        }
    }

    /// <summary>
    /// Offers a tab's index as the expected value of an index step.
    /// </summary>
    public class TabIndexQuickTask : RadControlQuickTask
    {
        private int index;
        private string tabText;

        protected override string DisplayMessage
        {
            get { return string.Format("'{0}' index is '{1}'", tabText, index); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new TabIndexVerificationDescriptor(ControlElement, index, tabText);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "Tab");

            RadTab tab = ControlElement.As<RadTab>();
            index = tab.Index;
            tabText = tab.Text;
            return true;
        }
    }
}
