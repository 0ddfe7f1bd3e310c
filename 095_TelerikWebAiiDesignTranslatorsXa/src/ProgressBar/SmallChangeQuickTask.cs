/*
 * Offers a quick task that checks a RadProgressBar's SmallChange. Initialize captures the current
 * value as the expected number under the "radprogressBar" tag. GetTask wraps the stored element
 * and value in a ProgressBarDoublePropertyVerification keyed by "SmallChange" and worded "small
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
    public class SmallChangeQuickTask : Telerik.WebAii.Design.Translators.Xaml.Common.RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "small change"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ProgressBarDoublePropertyVerification(ControlElement, Value, "SmallChange", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement fe = (FrameworkElement)currentElement;

            // The value is stored as read, with no NaN or range check, and Initialize returns
            // true.
            double smallChange = fe.CastAs<IRadProgressBar>().SmallChange;
            Initialize("radprogressBar", fe, smallChange);
            return true;
        }
    }
}
