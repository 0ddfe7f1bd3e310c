/*
 * Reads whether a RadColorPicker element is enabled and turns that state into a verification step.
 * Initialize captures the state once from the page element. DisplayMessage shows it in the quick
 * task prompt. GetTask builds a ColorPickerEnabledVerificationDescriptor that expects the same
 * state, so Initialize must run before the other two.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadColorPicker
{
    /// <summary>
    /// Represents a RadColorPicker quick task.
    /// </summary>
    public class ColorPickerEnabledQuickTask : RadControlQuickTask
    {
        #region Protected properties
        protected override string DisplayMessage
        {
            get
            {
                return string.Format(
                        "{0} enabled.",
                        colorPickerEnabled? "is" : "is not");
            }
        }
        #endregion

        #region RadControlQuickTask Abstract Method Implementation
        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement);
            RadColorPickerHtmlControl colorPicker = currentElement.As<RadColorPickerHtmlControl>();
            // The state is read once, here; later changes on the page are not seen by
            // DisplayMessage or GetTask.
            colorPickerEnabled = colorPicker.Enabled;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ColorPickerEnabledVerificationDescriptor(ControlElement, colorPickerEnabled);
        }
        #endregion 
        #region Private fields

         /// <summary>
         /// Snapshot taken in Initialize; it stays false until Initialize runs, so the prompt would
         /// read "is not enabled."
         /// </summary>
         private bool colorPickerEnabled;
         
        #endregion
    }
}
