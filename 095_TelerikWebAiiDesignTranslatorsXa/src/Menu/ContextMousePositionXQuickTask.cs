/*
 * Captures the X coordinate that a RadContextMenu reports as XMousePosition and exposes it through
 * a ContextMenuDoublePropertyVerification on the property path "MousePosition.X".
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

    public class ContextMousePositionXQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "mouse position X value";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // The verification receives the dotted path "MousePosition.X", whereas Initialize read
            // the flat XMousePosition member. For example, a menu reporting an X of 120.5 produces
            // a task whose value is 120.5.
            return new ContextMenuDoublePropertyVerification(
                this.ControlElement,
                this.Value,
                "MousePosition.X",
                this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            double x = element.CastAs<IRadContextMenu>().XMousePosition;
            this.Initialize("radcontextmenu", element, x);
            return true;
        }
    }
}
