/*
 * Records the bar item count of a measure presenter when attached, then builds a
 * ProjectedBarItemsCountVerification with that count. Initialize has to run before GetTask, which
 * reads the stored element and value.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.BulletGraph
{
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;


    public class ProjectedBarItemsCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription { get { return "bar items count"; } }


        public override AutomationDescriptor GetTask()
        {
            // "BarItems.Count" is the dotted property name the verification checks.
            return new ProjectedBarItemsCountVerification(ControlElement, Value, "BarItems.Count");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            FeaturedMeasurePresenter control = element.CastAs<FeaturedMeasurePresenter>();

            // The count is stored as a double. Three items show as "is '3'."
            double controlValue = control.BarItems.Count;

            // The key is the prefix of the display text, as in "projectedmeasurepresenter: bar
            // items count is '3'."
            base.Initialize("projectedmeasurepresenter", element, controlValue);

            return true;
        }
    }
}
