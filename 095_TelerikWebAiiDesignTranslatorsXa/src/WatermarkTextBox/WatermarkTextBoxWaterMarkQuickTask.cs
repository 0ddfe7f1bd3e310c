/*
 * Offers a check of a RadWatermarkTextBox's watermark text. Initialize reads WaterMark from the
 * selected element and passes it to the base task with the "radwatermarktextbox" tag. GetTask
 * builds a WatermarkTextBoxStringPropertyVerification with the path "WaterMark", which that
 * verification reads back through GetValueByProperty.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility;

namespace Telerik.WebAii.Design.Translators.Xaml.WatermarkTextBox
{
    /// <summary>
    /// Telerik RadWatermarkTextBox Quick TaskImplementation
    /// </summary>
    public class WatermarkTextBoxWaterMarkQuickTask : RadControlPropertyQuickTask
    {
        #region Properties

        /// <summary>
        /// PropertyDescription.
        /// </summary>
        protected override string PropertyDescription
        {
            get
            {
                return "Watermark text";
            }
        }

        #endregion

        // Methods
        public override AutomationDescriptor GetTask()
        {
            // "WaterMark" must match the case label in
            // WatermarkTextBoxStringPropertyVerification.GetValueByProperty, including its capital
            // M.
            return new WatermarkTextBoxStringPropertyVerification(ControlElement, Value, "WaterMark", PropertyDescription); 
        }

        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {            
            // Direct cast, so an element that is not a FrameworkElement throws
            // InvalidCastException.
            FrameworkElement element = (FrameworkElement)currentElement;
            // A box showing "Enter name" as its watermark yields that string as the captured
            // value; an empty watermark is not filtered out.
            string currentValue = element.CastAs<IRadWatermarkTextBox>().WaterMark;
            
            base.Initialize("radwatermarktextbox", element, currentValue);
            // Always true for any element that casts to the watermark box interface.
            return true;
        }
    }
}
