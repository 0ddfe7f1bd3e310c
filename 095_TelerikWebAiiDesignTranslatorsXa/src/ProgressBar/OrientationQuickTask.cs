/*
 * Offers a quick task that checks a RadProgressBar's orientation. Initialize captures the current
 * Orientation under the "radprogressBar" tag. GetTask wraps the stored element and value in a
 * ProgressBarOrientationPropertyVerification keyed by "Orientation", so the check compares enum
 * values rather than numbers or strings.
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
    public class OrientationQuickTask : Telerik.WebAii.Design.Translators.Xaml.Common.RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "orientation"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ProgressBarOrientationPropertyVerification(ControlElement, Value, "Orientation", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement fe = (FrameworkElement)currentElement;

            // Orientation here is the ArtOfTest.WebAii.Silverlight.UI enum, and its value is what
            // gets stored as the expected value.
            ArtOfTest.WebAii.Silverlight.UI.Orientation orientation = fe.CastAs<IRadProgressBar>().Orientation;
            Initialize("radprogressBar", fe, orientation);
            return true;
        }
    }
}
