/*
 * Quick task for an editor spin box. Initialize wraps the element as the spin box control and
 * copies its current value. DisplayMessage shows that value. GetTask builds a value verification
 * that expects an exact string match against it.
 */
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadEditor
{
    public class EditorSpinBoxValueQuickTask : RadControlQuickTask
    {
        #region Fields

        /// <summary>
        /// Holds the wrapped control from Initialize. Only the copied value below is used
        /// afterwards.
        /// </summary>
        private RadEditorSpinBoxHtmlControl radSpinBox;
        private string spinBoxValue;

        #endregion //Fields

        #region Overrides

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("value is '{0}'", this.spinBoxValue);
            }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadEditorSpinBox");

            this.radSpinBox = currentElement.As<RadEditorSpinBoxHtmlControl>();

            this.spinBoxValue = this.radSpinBox.SpinBoxValue;

            // Always returns true, even when the value read is empty. EmptyMessageQuickTask, by
            // contrast, returns false for an empty value.
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new EditorSpinBoxValueVerificationDescriptor(this.ControlElement, this.spinBoxValue, StringCompareType.Exact);
        }
        #endregion //Overrides
    }
}
