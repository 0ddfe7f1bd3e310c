/*
 * Reads a RadSlider's current orientation and offers it as a verification step. Initialize stores
 * the orientation from the live control and DisplayMessage shows it. GetTask builds a
 * SliderOrientationVerificationDescriptor expecting that same value, so Initialize has to run
 * first.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadSlider
{
    public class SliderOrientationQuickTask : RadControlQuickTask
    {
        protected override string DisplayMessage
        {
            get 
            {
                return string.Format(" orientation is '{0}'", orientation);
            }
        }

        #region QuickTask implementation
        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            RadSliderHtmlControl radSlider = currentElement.As<RadSliderHtmlControl>();
            // Captured once; later orientation changes on the page are not reflected.
            orientation = radSlider.Orientation;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new SliderOrientationVerificationDescriptor(ControlElement, orientation);
        }
        #endregion 
        #region Private fields

        /// <summary>
        /// Holds the orientation captured in Initialize; before that it is the enum's default
        /// value.
        /// </summary>
        private SliderOrientation orientation;
         
        #endregion
    }
}
