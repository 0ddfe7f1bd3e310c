/*
 * Offers a quick task that checks a RadProgressBar's Minimum. Initialize captures the current
 * minimum as the expected number under the "radprogressBar" tag. GetTask wraps the stored element
 * and value in a ProgressBarDoublePropertyVerification keyed by "Minimum" and worded "minimum
 * value".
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
    public class MinimumValueQuickTask : Telerik.WebAii.Design.Translators.Xaml.Common.RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "minimum value"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ProgressBarDoublePropertyVerification(ControlElement, Value, "Minimum", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement fe = (FrameworkElement)currentElement;
            
            // The key passed later is "Minimum", the control's property name, not the description
            // text "minimum value".
            double minValue = fe.CastAs<IRadProgressBar>().Minimum;
            Initialize("radprogressBar", fe, minValue);
            return true;
        }
    }
}
