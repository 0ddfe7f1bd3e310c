/*
 * Locates color picker icon labels under a color picker and turns clicks on them into recorded
 * show or hide palette actions. Locators and ParentLocators describe where the icon is found.
 * TranslateCommand inspects each captured click and, when it matches, reads the live palette state
 * to decide the action. GetVerifications lists the one check offered for the icon.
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
    public class ColorPickerIconTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        // control level
        private FindParam[] findParams;
        public override FindParam[] Locators
        {
            get
            {
                // Built on first access and cached, so later reads return the same array.
                if (findParams == null)
                {
                    // Matches label elements whose class attribute contains "icon" rather than
                    // equals it.
                    FindParam findParam = new FindParam(String.Format("class=~{0}", "icon"));
                    findParam.TagName = "label";
                    findParams = new FindParam[] { findParam };
                }
                return findParams;
            }
        }

        public override Type[] ParentLocators
        {
            get { return new Type[] { typeof(ColorPickerTranslator) }; }
        }

        // actions!
        public bool TranslateCommand(Element translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            Element currentElement = command.Element;
            string tagName = currentElement.TagName;
            // Taken from the parent, not the clicked label, and compared below by exact,
            // case-sensitive equality with "icon".
            string colorPickerIconClass = currentElement.Parent.GetAttributeValueOrEmpty("class");

            // Only translate event if it was a click action
            if ((command.CommandType.BrowserCommandType == BrowserCommandType.Click ||
                command.CommandType.BrowserCommandType == BrowserCommandType.DoubleClick) &&
                currentElement.ElementType == ElementType.HtmlLabel &&
                colorPickerIconClass.Equals("icon"))
            {
                RadColorPickerIconHtmlControl colorPickerIconHtmlControl = translatorLocatorElement.As<RadColorPickerIconHtmlControl>();
                // Records the opposite of the current state: if the palette is showing when the
                // click is captured, the step is Hide; otherwise it is Show.
                ShowHidePaletteActionType enableState = colorPickerIconHtmlControl.IsPaletteDisplayed ? ShowHidePaletteActionType.Hide : ShowHidePaletteActionType.Show;
                recordedDescriptor = new ShowHidePaletteAction(translatorLocatorElement, enableState);
                return true;
            }
            // False means this translator did not handle the command.
            return false;
        }

        public Type[] GetVerifications()
        {
            //verifications
            return new Type[]
            {
                typeof(ColorPickerIconPaletteDisplayedVerificationDescriptor)
            };
        }
    }
}
