/*
 * Offers a quick task that checks a RadProgressBar's Maximum. Initialize captures the current
 * maximum as the expected number under the "radprogressBar" tag. GetTask wraps the stored element
 * and value in a ProgressBarDoublePropertyVerification keyed by "Maximum" and worded "maximum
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
    public class MaximumValueQuickTask : Telerik.WebAii.Design.Translators.Xaml.Common.RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "maximum value"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ProgressBarDoublePropertyVerification(ControlElement, Value, "Maximum", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement fe = (FrameworkElement)currentElement;
            
            // The key passed later is "Maximum", the control's property name, not the description
            // text "maximum value".
            double maxValue = fe.CastAs<IRadProgressBar>().Maximum;
            Initialize("radprogressBar", fe, maxValue);
            return true;
        }
    }
}
