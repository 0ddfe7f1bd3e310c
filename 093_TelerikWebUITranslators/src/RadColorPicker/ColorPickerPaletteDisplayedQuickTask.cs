using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadColorPicker
{
    /// <summary>
    /// Verifies that the picker pallete is displayed or not displayed.
    /// <remarks>
    /// DO NOT DO ANY ACTIONS in this class. Initialize(..) should
    /// return true if the quick task is shown, or false if it is not.
    /// </remarks>
    /// </summary>
    public class ColorPickerPaletteDisplayedQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// Holds the palette state read in Initialize, so the menu text and the descriptor from
        /// GetTask agree with what was seen when the menu opened.
        /// </summary>
        private bool isPaletteDisplayed;

        // The message to show to the user for what this QuickTask will verify.
        // [ex. this represents the string "verify that red is selected"]
        protected override string DisplayMessage
        {
            get
            {
                // Example: a visible palette gives "pallete is displayed.", a hidden one gives
                // "pallete is not displayed.".
                return string.Format("pallete {0} displayed.", (isPaletteDisplayed ? "is" : "is not"));
            }
        }

        /// <summary>
        /// Initialize is called when the Quick Tasks Menu is requested. You are
        /// passed the context element that the menu was grabbed for. Decide what
        /// you want to do with it.
        /// </summary>
        /// <param name="currentElement">The ActiveElement the menu will be shown for</param>
        /// <returns>bool true if the Quick Task menu item is displayed, false otherwise.</returns>
        public override bool Initialize(Element currentElement)
        {
           base.Initialize(currentElement);

           RadColorPickerHtmlControl comboBox = currentElement.As<RadColorPickerHtmlControl>();

            // The palette state is only read here and nothing on the page is changed, as the class
            // remarks require.
            isPaletteDisplayed = comboBox.IsPaletteDisplayed;
            // Always true, so the item is offered whether the palette is open or closed, and the
            // check records whichever state it finds.
            return true;
        }


        public override AutomationDescriptor GetTask()
        {
            // A new descriptor on every call, built from the state captured in Initialize.
            return new ColorPickerPaletteDisplayedVerificationDescriptor(ControlElement, isPaletteDisplayed);
        }
    }
}
