/*
 * Quick task that takes a snapshot of a RadContextMenu's StaysOpen flag and turns it into a
 * ContextMenuIsOrIsNotVerification for the "StaysOpen" property. Its description wording follows
 * the expected value.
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

    public class ContextMenuStaysOpenQuickTask : RadControlIsOrIsNotQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                // The wording follows IsPositiveValue: true gives "stays open" and false gives
                // "doesn't stay open". This text is passed as the property description, with a
                // null prefix.
                string pos = ((IsPositiveValue) ? "stays" : "doesn't stay");
                return string.Format("{0} open", pos);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ContextMenuIsOrIsNotVerification(
                this.ControlElement,
                this.Value,
                "StaysOpen",
                null,
                this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // The local is named isOpen, but it holds StaysOpen, not IsOpen.
            bool isOpen = element.CastAs<IRadContextMenu>().StaysOpen;
            this.Initialize("radcontextmenu", element, isOpen);
            return true;
        }
    }
}
