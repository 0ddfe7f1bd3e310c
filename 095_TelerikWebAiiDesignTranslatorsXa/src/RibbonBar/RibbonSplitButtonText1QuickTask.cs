/*
 * Quick task that records the first text of a ribbon split button as an expected value. Initialize
 * reads Text1 and stores it under the "radribbonsplitbutton" tag. GetTask builds a
 * RibbonSplitButtonStringPropertyVerification that checks the same Text1 property against the
 * stored Value, labelled "first text".
 */
using ArtOfTest.Common; using ArtOfTest.WebAii.Design; using ArtOfTest.Common.Design;    using ArtOfTest.WebAii.ObjectModel;  using ArtOfTest.Common.Design.Extensibility.Descriptors; using ArtOfTest.WebAii.Controls.Xaml; using ArtOfTest.WebAii.Silverlight; using ArtOfTest.WebAii.Silverlight.UI; using Telerik.WebAii.Controls.Xaml; using Telerik.WebAii.Design.Translators.Xaml.Common; using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.RibbonBar
{
    public class RibbonSplitButtonText1QuickTask : RadControlPropertyQuickTask
    {
        #region Properties

        protected override string PropertyDescription
        {
            get
            {
                return "first text";
            }
        }

        #endregion

        #region Methods

        public override AutomationDescriptor GetTask()
        {
            // "Text1" must match the member read in Initialize, or the verification would check a
            // different property than the one recorded.
            return new RibbonSplitButtonStringPropertyVerification(this.ControlElement, Value, "Text1", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // The cast throws for a non-FrameworkElement target. Initialize has no false branch,
            // so it returns true whenever these reads succeed.
            FrameworkElement element = (FrameworkElement)currentElement;
            string value = element.CastAs<IRadRibbonSplitButton>().Text1;

            this.Initialize("radribbonsplitbutton", element, value);
            return true;
        }

        #endregion
    }
}
