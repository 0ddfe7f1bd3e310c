/*
 * Offers a quick verification that the color picker icon's palette is or is not showing.
 * Initialize must run first: it reads the palette state once, and both the message and the
 * descriptor from GetTask reuse that captured value.
 */
using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadColorPicker
{
    public class ColorPickerIconPaletteDisplayedQuickTask : RadControlQuickTask
    {
        private bool isPaletteDisplayed;

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "ColorPickerIcon");

            RadColorPickerIconHtmlControl colorPickerIcon = currentElement.As<RadColorPickerIconHtmlControl>();
            // Captured once; if the palette opens or closes after initialization, the message and
            // the generated check still reflect the earlier state.
            isPaletteDisplayed = colorPickerIcon.IsPaletteDisplayed;

            return true;
        }

        protected override string DisplayMessage
        {
            get
            {
                // A captured true yields 'palette is displayed.'
                return String.Format("palette {0} displayed.", isPaletteDisplayed? "is" : "is not");
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ColorPickerIconPaletteDisplayedVerificationDescriptor(ControlElement,isPaletteDisplayed);
        }
    }
}
