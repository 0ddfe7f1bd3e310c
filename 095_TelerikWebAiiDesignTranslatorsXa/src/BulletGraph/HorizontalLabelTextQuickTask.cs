/*
 * Captures a horizontal label tick's text when attached and builds a
 * HorizontalLabelTextVerification that expects that text. Initialize stores it through the base
 * class before GetTask can use it.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;


    public class HorizontalLabelTextQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "horizontal label text"; } }


        public override AutomationDescriptor GetTask()
        {
            // "LabelText" names the property the verification compares against the captured text.
            return new HorizontalLabelTextVerification(ControlElement, Value, "LabelText");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            HorizontalLabelTick control = element.As<HorizontalLabelTick>();

            // If LabelText is null, string.Format in the base description renders it as empty, so
            // the display text ends in "is ''."
            string controlValue = control.LabelText;

            base.Initialize("horizontallabeltick", element, controlValue);

            return true;
        }
    }
}
