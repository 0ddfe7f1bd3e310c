/*
 * Records how many comparative measures a container holds when the quick task attaches, then
 * builds a ComparativeMeasuresCountVerification for that count. Initialize must run before
 * GetTask, which reads the stored element and value.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;


    public class ComparativeMeasuresCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "rectangle items count"; } }


        public override AutomationDescriptor GetTask()
        {
            // The dotted name "ComparativeMeasures.Count" is what the verification is told to
            // check.
            return new ComparativeMeasuresCountVerification(ControlElement, Value, "ComparativeMeasures.Count");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            ComparativeMeasuresContainer control = element.CastAs<ComparativeMeasuresContainer>();

            // The count is stored as a double. With 4 measures the display text ends in "is '4'."
            double controlValue = control.ComparativeMeasures.Count;

            base.Initialize("comparativemeasurescontainer", element, controlValue);

            return true;
        }
    }
}
