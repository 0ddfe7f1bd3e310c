namespace Telerik.WebAii.Design.Translators.Html.ListBox
{
    using Common;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Html;

    /// <summary>
    /// Offers the list box's count of items (all, selected or checked) as the expected value of an
    /// item count step.
    /// </summary>
    public abstract class ListBoxItemCountQuickTaskBase : RadControlQuickTask
    {
        private readonly ListBoxItemType type;
        private int count;

        protected ListBoxItemCountQuickTaskBase(ListBoxItemType type)
        {
            this.type = type;
        }

        protected override string DisplayMessage
        {
            get { return string.Format("'{0}' item count is '{1}'.", type, count); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadListBox listBox = ControlElement.As<RadListBox>();
            switch (type)
            {
                case ListBoxItemType.All:
                    count = listBox.Items.Count;
                    break;
                case ListBoxItemType.Selected:
                    count = listBox.SelectedItems.Count;
                    break;
                case ListBoxItemType.Checked:
                    count = listBox.CheckedItems.Count;
                    break;
            }
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ListBoxItemCountVerificationDescriptor(ControlElement, count, type);
        }
    }

    public class ListBoxItemCountQuickTask : ListBoxItemCountQuickTaskBase
    {
        public ListBoxItemCountQuickTask() : base(ListBoxItemType.All) { }
    }

    public class ListBoxSelectedItemCount : ListBoxItemCountQuickTaskBase
    {
        public ListBoxSelectedItemCount() : base(ListBoxItemType.Selected) { }
    }

    public class ListBoxCheckedItemCount : ListBoxItemCountQuickTaskBase
    {
        public ListBoxCheckedItemCount() : base(ListBoxItemType.Checked) { }
    }

    /// <summary>
    /// Offers the list box's button position as the expected value of a button position step.
    /// </summary>
    public class ListBoxButtonPositionQuickTask : RadControlIsOrIsNotQuickTask
    {
        private ListBoxButtonPosition position;

        protected override string DisplayMessage
        {
            get { return string.Format("button position is '{0}'.", position); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            position = ControlElement.As<RadListBox>().ButtonPosition;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ListBoxButtonPositionVerificationDescriptor(ControlElement, position);
        }
    }
}
