/*
 * Captures a vertical bullet graph's type as a string when attached, then wraps it in a
 * VerticalBulletGraphTypeVerification. Initialize stores the key, element and text in the base
 * class, and GetTask reads them back, so the order of calls matters. The horizontal type task uses
 * the same description, so only the key separates them in the display text.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    using System;

    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    public class VerticalBulletGraphTypeQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "bulletgraph type"; } }


        public override AutomationDescriptor GetTask()
        {
            // The name must match the vertical type verification exactly.
            return new VerticalBulletGraphTypeVerification(ControlElement, Value, "BulletGraphType");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            RadVerticalBulletGraph control = element.As<RadVerticalBulletGraph>();

            // The type is kept as its string form, so the expected value and the display text are
            // both text.
            string controlValue = control.BulletGraphType.ToString();

            // The display text is built from this key, as in "radverticalbulletgraph: bulletgraph
            // type is '…'".
            base.Initialize("radverticalbulletgraph", element, controlValue);

            return true;
        }
    }
}
