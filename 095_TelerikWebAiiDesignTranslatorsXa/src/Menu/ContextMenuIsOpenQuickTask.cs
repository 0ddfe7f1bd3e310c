/*
 * Offers an is-or-is-not check of whether a RadContextMenu is open. Initialize takes a snapshot of
 * IsOpen, and GetTask wraps it in a ContextMenuIsOrIsNotVerification, which handles the "IsOpen"
 * name in its GetValueByProperty switch.
 */
namespace  Telerik.WebAii.Design.Translators.Xaml.Menu
{

    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Controls;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    public class ContextMenuIsOpenQuickTask : RadControlIsOrIsNotQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "open"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // Unlike the click-to-open task, this passes null as the description prefix and
            // supplies only the property description "open".
            return new ContextMenuIsOrIsNotVerification(
                this.ControlElement,
                this.Value,
                "IsOpen",
                null,
                this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            bool isOpen = element.CastAs<IRadContextMenu>().IsOpen;
            this.Initialize("radcontextmenu", element, isOpen);
            return true;
        }
    }
}
