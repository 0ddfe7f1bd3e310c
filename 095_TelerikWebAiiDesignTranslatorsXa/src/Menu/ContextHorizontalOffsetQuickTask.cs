/*
 * Captures a RadContextMenu's HorizontalOffset as a double in Initialize. GetTask then returns a
 * ContextMenuDoublePropertyVerification that carries that captured number, the property name
 * "HorizontalOffset" and the description "horizontal offset".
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

    public class ContextHorizontalOffsetQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "horizontal offset";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ContextMenuDoublePropertyVerification(
                this.ControlElement,
                this.Value,
                "HorizontalOffset",
                this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // The offset is read once, when Initialize runs. A double is a copy, so later changes
            // to the control's offset do not change the value that GetTask passes on.
            double horizontalOffset = element.CastAs<IRadContextMenu>().HorizontalOffset;
            this.Initialize("radcontextmenu", element, horizontalOffset);
            return true;
        }
    }
}
