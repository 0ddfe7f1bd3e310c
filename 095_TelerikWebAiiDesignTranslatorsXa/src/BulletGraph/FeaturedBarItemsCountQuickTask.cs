/*
 * Records the number of bar items on a featured measure presenter when the quick task attaches,
 * then builds a FeaturedBarItemsCountVerification with that count as the expected value. GetTask
 * relies on the element and value that Initialize stored.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;


    public class FeaturedBarItemsCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "bar items count"; } }


        public override AutomationDescriptor GetTask()
        {
            // "BarItems.Count" is the dotted property name the verification receives.
            return new FeaturedBarItemsCountVerification(ControlElement, Value, "BarItems.Count");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            FeaturedMeasurePresenter control = element.CastAs<FeaturedMeasurePresenter>();

            // The count is kept as a double. An empty presenter stores 0, shown as "is '0'."
            double controlValue = control.BarItems.Count;

            base.Initialize("featuredmeasurepresenter", element, controlValue);

            return true;
        }
    }
}
