namespace Telerik.WebAii.Design.Translators.Html.Editor
{
    using Common;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Html;

    /// <summary>
    /// Offers the editor's toolbar mode as the expected mode of a toolbar mode step.
    /// </summary>
    public class EditorToolBarModeQuickTask : RadControlIsOrIsNotQuickTask
    {
        private EditorToolBarMode mode;

        protected override string DisplayMessage
        {
            get { return string.Format("toolbar mode is: {0}.", mode); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            mode = ControlElement.As<RadEditor>().ToolBarMode;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new EditorToolBarModeVerificationDescriptor(ControlElement, mode);
        }
    }

    /// <summary>
    /// Offers the editor's tool count as the expected value of a tool count step.
    /// </summary>
    public class EditorToolCountQuickTask : RadControlQuickTask
    {
        private int count;

        protected override string DisplayMessage
        {
            get { return string.Format("tool count is '{0}'.", count); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            count = ControlElement.As<RadEditor>().ToolCount;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new EditorToolCountVerificationDescriptor(ControlElement, count);
        }
    }
}
