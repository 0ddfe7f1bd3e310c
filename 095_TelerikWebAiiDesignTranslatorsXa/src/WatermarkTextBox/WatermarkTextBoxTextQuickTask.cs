/*
 * Offers a check of the text typed into a RadWatermarkTextBox. Initialize reads Text from the
 * selected element and passes it to the base task. GetTask builds a
 * WatermarkTextBoxStringPropertyVerification with the path "Text", which that verification reads
 * back through GetValueByProperty.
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
    /// Telerik RadWatermarkTextBox Text Property Quick Task
    /// </summary>
    public class WatermarkTextBoxTextQuickTask : RadControlPropertyQuickTask
    {        
        #region Properties

        /// <summary>
        /// PropertyDescription.
        /// </summary>
        protected override string PropertyDescription
        {
            get
            {
                return "input text";
            }
        }

        #endregion

        // Methods
        public override AutomationDescriptor GetTask()
        {
            // "Text" must match the case label in
            // WatermarkTextBoxStringPropertyVerification.GetValueByProperty.
            return new WatermarkTextBoxStringPropertyVerification(ControlElement,
                Value, "Text", PropertyDescription);
        }

        /// <summary>
        /// Initialize.
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {            
            // Direct cast, so an element that is not a FrameworkElement throws
            // InvalidCastException.
            FrameworkElement element = (FrameworkElement)currentElement;
            // Unlike the upload tooltip task, an empty Text is not filtered out, so the task can
            // capture an empty value.
            string currentValue = element.CastAs<IRadWatermarkTextBox>().Text;
            
            // Hands the current text to the inherited three-argument Initialize.
            base.Initialize("raddatetimepicker",
                element, currentValue);
            // Always true for any element that casts to the watermark box interface.
            return true;
        }
    }
}
