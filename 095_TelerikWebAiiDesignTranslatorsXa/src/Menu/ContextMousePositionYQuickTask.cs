/*
 * Follows the same pattern as the X task, for the vertical coordinate. Initialize reads
 * YMousePosition as a double, and GetTask hands it to a ContextMenuDoublePropertyVerification
 * under the path "MousePosition.Y" with the description "mouse position Y value".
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

    public class ContextMousePositionYQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "mouse position Y value";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ContextMenuDoublePropertyVerification(
                this.ControlElement,
                this.Value,
                "MousePosition.Y",
                this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // The value is read once. Because the double is a copy, moving the mouse after
            // Initialize does not change the value that GetTask passes on.
            double y = element.CastAs<IRadContextMenu>().YMousePosition;
            this.Initialize("radcontextmenu", element, y);
            return true;
        }
    }
}
