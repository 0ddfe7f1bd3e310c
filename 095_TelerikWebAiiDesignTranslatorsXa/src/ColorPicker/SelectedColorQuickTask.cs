using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.ColorPicker
{
    /// <summary>
    /// Quick task for SelectedColorValue property.
    /// </summary>
    public class SelectedColorQuickTask : RadControlPropertyQuickTask
    {
        #region Properties

        /// <summary>
        /// Shown in the quick task text and passed on as the property description of the
        /// verification.
        /// </summary>
        protected override string PropertyDescription
        {
            get
            {
                return "selected color RGB value";
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns an instance of the task.
        /// </summary>
        ///<returns>Returns an instance of the task. </returns>
        public override AutomationDescriptor GetTask()
        {
            // Checks SelectedColorValue as a string against the value read during Initialize.
            return new ColorPickerStringPropertyVerification(this.ControlElement, Value, "SelectedColorValue", PropertyDescription);
        }

        /// <summary>
        /// Populate the value of the QuickTask.
        /// </summary>
        ///<param name="currentElement">The element which is being inspected.</param>
        public override bool Initialize(ITargetElement currentElement)
        {
            var xamlElement = (FrameworkElement)currentElement;
            // Takes the selected color as a string so it can be compared as text when replayed.
            string value = xamlElement.CastAs<IRadColorPicker>().SelectedColorValue;

            Initialize("radcolorpicker", xamlElement, value);
            // Always reports that the task is available.
            return true;
        }
        #endregion
    }
}
