/*
 * Offers a quick verification of how many ribbon groups a ribbon bar has. Initialize must run
 * first: it reads the current group count from the element and stores it with the radribbonbar
 * tag. GetTask then wraps ControlElement and the stored Value in an integer property verification
 * on RibbonGroupElements.Count.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.RibbonBar
{
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Design.Execution;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;

    using ArtOfTest.WebAii.Design.Translation.Silverlight;
    using Telerik.WebAii.Controls.Xaml;

    using Telerik.WebAii.Design.Translators.Xaml.Common;

    using ArtOfTest.WebAii.Silverlight;

    public class RibbonGroupCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            // Used both as the verification's description and as its visible label.
            get { return "active tab group count"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new RibbonIntegerPropertyVerification(ControlElement, Value,
                "RibbonGroupElements.Count",
                PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // A direct cast, so a target element that is not a FrameworkElement throws here.
            FrameworkElement element = ((FrameworkElement)currentElement);

            // For a ribbon with 3 groups, this stores 3, and the later verification expects 3.
            int numOfGroups =
                element.CastAs<IRadRibbonBar>().RibbonGroupElements.Count;

            Initialize("radribbonbar", element, numOfGroups);

            // Returns true for every element that reaches this point.
            return true;
        }
    }
}
