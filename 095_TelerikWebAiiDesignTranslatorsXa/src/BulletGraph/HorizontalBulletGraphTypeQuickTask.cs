/*
 * Captures a horizontal bullet graph's type as a string when attached, then wraps it in a
 * HorizontalBulletGraphTypeVerification. Initialize stores the key, element and text through the
 * base class, and GetTask reads them back, so the call order matters. The same description is
 * shared with the vertical type task, so only the key tells them apart in the display text.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    using System;

    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;


    public class HorizontalBulletGraphTypeQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "bulletgraph type"; } }


        public override AutomationDescriptor GetTask()
        {
            // The name must match the type verification's case exactly.
            return new HorizontalBulletGraphTypeVerification(ControlElement, Value, "BulletGraphType");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            RadHorizontalBulletGraph control = element.As<RadHorizontalBulletGraph>();

            // Storing the type's string form means the expected value and the display text are
            // both text, not the type value itself.
            string controlValue = control.BulletGraphType.ToString();

            // The display text combines this key with the description, for example
            // "radhorizontalbulletgraph: bulletgraph type is '…'".
            base.Initialize("radhorizontalbulletgraph", element, controlValue);

            return true;
        }
    }
}
