/*
 * Offers a quick is/is-not check of whether a slider's selection range is enabled. Initialize
 * captures the current IsSelectionRangeEnabled flag as the expected value and returns true in
 * every case. GetTask wraps that flag in a SelectionRangeEnabledVerification on the same property
 * name.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Slider
{
    public class SelectionRangeEnabledQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Properties

        /// <summary>
        /// Together with PropertyDescription, this matches the "selection range" and "enabled"
        /// texts that SelectionRangeEnabledVerification passes to its base.
        /// </summary>
        protected override string DescriptionStart
        { get { return "selection range"; } }
          
        protected override string PropertyDescription
        { get { return "enabled"; } }

        #endregion

        #region Methods

        public override AutomationDescriptor GetTask()
        {
            return new SelectionRangeEnabledVerification(ControlElement, Value, "IsSelectionRangeEnabled");
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement sliderElement = (FrameworkElement)currentElement;
            bool sliderSelectionRangeEnabled = sliderElement.CastAs<IRadSlider>().IsSelectionRangeEnabled;

            base.Initialize("radslider", sliderElement, sliderSelectionRangeEnabled);

            return true;
        }

        #endregion
    }  
}
