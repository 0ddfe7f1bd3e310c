/*
 * Quick task that checks whether a ribbon split button auto-sizes. Initialize reads the boolean
 * IsAutoSize and stores it under the "radribbonsplitbutton" tag. GetTask builds a
 * RibbonSplitButtonIsOrIsNotVerification over the same property, passing the "auto size" start and
 * the "enabled" description. The stored true or false sets the expected state.
 */
using ArtOfTest.Common; using ArtOfTest.WebAii.Design; using ArtOfTest.Common.Design;    using ArtOfTest.WebAii.ObjectModel;  using ArtOfTest.Common.Design.Extensibility.Descriptors; using ArtOfTest.WebAii.Controls.Xaml; using ArtOfTest.WebAii.Silverlight; using ArtOfTest.WebAii.Silverlight.UI; using Telerik.WebAii.Controls.Xaml; using Telerik.WebAii.Design.Translators.Xaml.Common; using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.RibbonBar
{
    public class RibbonSplitButtonIsAutoSizeQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Properties

        protected override string DescriptionStart
        {
            get
            {
                return "auto size";
            }
        }

        protected override string PropertyDescription
        {
            get
            {
                return "enabled";
            }
        }

        #endregion

        #region Methods

        public override AutomationDescriptor GetTask()
        {
            // Both description parts are passed here, unlike the split button's text tasks, which
            // pass only PropertyDescription.
            return new RibbonSplitButtonIsOrIsNotVerification(this.ControlElement, Value, "IsAutoSize", DescriptionStart, PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            // The value is a bool, so the base is initialised with true or false rather than with
            // text.
            bool value = element.CastAs<IRadRibbonSplitButton>().IsAutoSize;

            this.Initialize("radribbonsplitbutton", element, value);
            return true;
        }

        #endregion
    }
}
