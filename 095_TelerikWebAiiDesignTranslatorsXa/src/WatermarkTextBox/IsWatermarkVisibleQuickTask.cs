/*
 * Offers a quick task that captures whether a RadWatermarkTextBox's watermark is visible and
 * builds a WatermarkTextBoxIsOrIsNotVerification on IsWatermarkVisible. The captured bool is the
 * expected state, and DescriptionStart and PropertyDescription are passed along to form the
 * sentence text.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.WatermarkTextBox
{
    public class IsWatermarkVisibleQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Read by DescriptionStart to build the opening text of the description.
        /// </summary>
        private string itemText;

        protected override string DescriptionStart
        {
            // Example: if itemText were "Name" the result is 'Name, a leading quote followed by
            // the text.
            get { return string.Format("'{0}", itemText); }
        }

        protected override string PropertyDescription
        {
            get { return "visible"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // The property name "IsWatermarkVisible" matches the key handled by the verification's
            // GetValueByProperty.
            return new WatermarkTextBoxIsOrIsNotVerification(ControlElement, this.Value, "IsWatermarkVisible", DescriptionStart, PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement ce = (FrameworkElement)currentElement;
            IRadWatermarkTextBox watermarkTextBox = ce.CastAs<IRadWatermarkTextBox>();
            // The visibility read here becomes the expected value; for example, an empty box
            // showing its watermark gives true.
            bool isVisible = watermarkTextBox.IsWatermarkVisible;
            Initialize("radwatermarktextbox", ce, isVisible);
            return true;
        }
    }
}
