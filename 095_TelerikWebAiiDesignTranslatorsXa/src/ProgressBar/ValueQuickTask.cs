/*
 * Offers a quick task that checks a RadProgressBar's current Value. Initialize captures that
 * number as the expected value under the "radprogressBar" tag. GetTask wraps the stored element
 * and value in a ProgressBarDoublePropertyVerification keyed by "Value" and worded "value".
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
    public class ValueQuickTask : Telerik.WebAii.Design.Translators.Xaml.Common.RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "value"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ProgressBarDoublePropertyVerification(ControlElement, Value, "Value", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement fe = (FrameworkElement)currentElement;
            
            // The value read now becomes the expected value for later runs, so a bar still moving
            // yields whatever it showed at this moment.
            double value = fe.CastAs<IRadProgressBar>().Value;
            Initialize("radprogressBar", fe, value);
            return true;
        }
    }
}
