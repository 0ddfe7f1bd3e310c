/*
 * Quick task for a RadContextMenu's VerticalOffset. Initialize reads the offset as a double and
 * records it under "radcontextmenu", and GetTask wraps the element, that value and the name
 * "VerticalOffset" in a ContextMenuDoublePropertyVerification.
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

    public class ContextVerticalOffsetQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "vertical offset";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ContextMenuDoublePropertyVerification(
                this.ControlElement,
                this.Value,
                "VerticalOffset",
                this.PropertyDescription);
        }

        /// <summary>
        /// Expects a RadContextMenu element: the element is cast to FrameworkElement and then
        /// viewed as IRadContextMenu. Returns true once the read and the base Initialize call
        /// complete.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            double verticalOffset = element.CastAs<IRadContextMenu>().VerticalOffset;
            this.Initialize("radcontextmenu", element, verticalOffset);
            return true;
        }
    }
}
