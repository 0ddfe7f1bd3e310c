/*
 * Offers a quick task that checks whether a RadProgressBar is or is not in indeterminate mode.
 * Initialize captures the current IsIndeterminate flag under the "radprogressBar" tag. GetTask
 * turns it into a ProgressBarIsOrIsNotVerification keyed by "IsIndeterminate", the only name that
 * verification's GetValueByProperty accepts.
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
    public class IsIndeterminateQuickTask : Telerik.WebAii.Design.Translators.Xaml.Common.RadControlIsOrIsNotQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "in indeterminate mode"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ProgressBarIsOrIsNotVerification(ControlElement, Value, "IsIndeterminate", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement fe = (FrameworkElement)currentElement;
            bool value = fe.CastAs<IRadProgressBar>().IsIndeterminate;
            // The tag "radprogressBar" matches the one passed to the base by the
            // ProgressBarIsOrIsNotVerification constructors.
            Initialize("radprogressBar", fe, value);
            return true;
        }
    }
}
