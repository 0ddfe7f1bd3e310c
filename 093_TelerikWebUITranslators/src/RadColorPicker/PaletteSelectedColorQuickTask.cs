using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadColorPicker
{
    /// <summary>
    /// Provides the selected color quick task for the RadColorPicker Palette control.
    /// </summary>
    public class PaletteSelectedColorQuickTask : RadControlQuickTask
    {
        private string selectedColor;

        /// <summary>
        /// Gets the display message.
        /// </summary>
        protected override string DisplayMessage
        {
            get { return string.Format("selected color is '{0}'", selectedColor); }
        }
        /// <summary>
        /// Initializes the quick task by populating the specified current element.
        /// </summary>
        /// <param name="currentElement">The current element.</param>
        /// <returns>True if initialized successfully.</returns>
        public override bool Initialize(Element currentElement)
        {
            // The base is given the "ColorPickerPalette" key, which ties this task to the palette
            // control type.
            base.Initialize(currentElement, "ColorPickerPalette");
            RadColorPickerPaletteHtmlControl picker = currentElement.As<RadColorPickerPaletteHtmlControl>();
            // The color is read once, when the task is built. The descriptor gets this snapshot,
            // not a live value.
            selectedColor = picker.SelectedColor;
            return true;
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            // The expected value is the color that was selected when Initialize ran.
            return new PaletteSelectedColorVerificationDescriptor(
                ControlElement, 
                selectedColor);
        }
    }
}
