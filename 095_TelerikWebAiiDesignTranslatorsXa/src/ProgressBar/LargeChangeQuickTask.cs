/*
 * Offers a quick task that checks a RadProgressBar's LargeChange. Initialize captures the current
 * value as the expected number under the "radprogressBar" tag. GetTask wraps the stored element
 * and value in a ProgressBarDoublePropertyVerification keyed by "LargeChange" and worded "large
 * change".
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Design.Execution;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.ProgressBar
{
    public class LargeChangeQuickTask : Telerik.WebAii.Design.Translators.Xaml.Common.RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "large change"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ProgressBarDoublePropertyVerification(ControlElement, Value, "LargeChange", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement fe = (FrameworkElement)currentElement;
           
            // No NaN check is made here, unlike the drop-down width task, so whatever double is
            // read becomes the expected value.
            double largeChange = fe.CastAs<IRadProgressBar>().LargeChange;
            Initialize("radprogressBar", fe, largeChange);
            return true;
        }
    }
}
