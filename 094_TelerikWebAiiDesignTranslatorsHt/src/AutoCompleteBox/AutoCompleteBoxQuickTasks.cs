namespace Telerik.WebAii.Design.Translators.Html.AutoCompleteBox
{
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    /// <summary>
    /// Offers the auto complete box's text as the expected text of an is/is-not text step.
    /// </summary>
    public class AutoCompleteBoxTextQuickTask : RadControlIsOrIsNotQuickTask
    {
        private string text;

        protected override string DisplayMessage
        {
            get { return string.Format("text is '{0}'.", text); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            text = ControlElement.As<RadAutoCompleteBox>().Text;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new AutoCompleteBoxTextIsOrIsNotVerificationDescriptor(ControlElement, text);
        }
    }

    /// <summary>
    /// Offers the auto complete box's empty message as the expected text of an empty message step.
    /// </summary>
    public class AutoCompleteBoxEmptyMessageQuickTask : RadControlQuickTask
    {
        private string message;

        protected override string DisplayMessage
        {
            get { return string.Format("empty message is '{0}'.", message); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            message = ControlElement.As<RadAutoCompleteBox>().EmptyMessage;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new AutoCompleteBoxEmptyMessageVerificationDescriptor(ControlElement, message);
        }
    }

    /// <summary>
    /// Offers the count of the auto complete box's drop-down items as the expected value of a
    /// drop-down item count step.
    /// </summary>
    public class AutoCompleteBoxDropDownItemCountQuickTask : RadControlQuickTask
    {
        private int count;

        protected override string DisplayMessage
        {
            get { return string.Format("drop-down item count is '{0}'.", count); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            count = ControlElement.As<RadAutoCompleteBox>().DropDownItemCount;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new DropDownItemCountVerificationDescriptor(ControlElement, count);
        }
    }

    /// <summary>
    /// Offers the count of the auto complete box's entries as the expected value of an entry count
    /// step.
    /// </summary>
    public class AutoCompleteBoxEntryCountQuickTask : RadControlQuickTask
    {
        private int count;

        protected override string DisplayMessage
        {
            get { return string.Format("entry count is '{0}'.", count); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            count = ControlElement.As<RadAutoCompleteBox>().EntryCount;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new AutoCompleteBoxEntryCountVerificationDescriptor(ControlElement, count);
        }
    }
}
