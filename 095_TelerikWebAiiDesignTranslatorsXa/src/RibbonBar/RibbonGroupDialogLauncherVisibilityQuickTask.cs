/*
 * Quick task that captures whether a ribbon group's dialog launcher is shown. Initialize follows
 * DialogLauncherElement to its ComputedVisibility and stores that Visibility under the
 * "radribbongroup" tag. GetTask builds a RibbonGroupVisibilityPropertyVerification over the dotted
 * path "DialogLauncherElement.ComputedVisibility", which mirrors the read in Initialize.
 */
using ArtOfTest.Common; using ArtOfTest.WebAii.Design; using ArtOfTest.Common.Design;   using ArtOfTest.WebAii.ObjectModel;  using ArtOfTest.Common.Design.Extensibility.Descriptors; using ArtOfTest.WebAii.Controls.Xaml; using ArtOfTest.WebAii.Silverlight; using ArtOfTest.WebAii.Silverlight.UI; using Telerik.WebAii.Controls.Xaml; using Telerik.WebAii.Design.Translators.Xaml.Common; using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.RibbonBar
{
    public class RibbonGroupDialogLauncherVisibilityQuickTask : RadControlPropertyQuickTask
    {
        #region Properties

        protected override string PropertyDescription
        {
            get
            {
                return "dialog launcher visibility";
            }
        }

        #endregion

        #region Methods

        public override AutomationDescriptor GetTask()
        {
            // The path walks two members, first the launcher element and then its computed
            // visibility. It must stay in step with the two-step read below.
            return new RibbonGroupVisibilityPropertyVerification(this.ControlElement, Value, "DialogLauncherElement.ComputedVisibility", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // The stored value is a Visibility rather than text or a number, which is why the
            // visibility-specific verification is used in GetTask.
            Visibility value = element.CastAs<IRadRibbonGroup>().DialogLauncherElement.ComputedVisibility;

            this.Initialize("radribbongroup", element, value);
            return true;
        }

        #endregion
    }
}
