using System;
using System.Windows.Forms;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadEditor
{
    /// <summary>
    /// RadEditorSpinBoxLocator provides the translation services for RadEditor SpinBox. 
    /// </summary>
    public class EditorSpinBoxTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        private FindParam[] findParams;
        /// <summary>
        /// Returns the extraction rules needed to locate the control.
        /// </summary>
        public override FindParam[] Locators
        {
            get
            {
                // Built lazily on first access and then cached, so every caller shares one array.
                if (this.findParams == null)
                {
                    // Matches only the exact class value "rade_SpinBox"; a table with extra
                    // classes is not located.
                    FindParam fp = new FindParam(new string[] { "class=rade_SpinBox" });

                    fp.TagName = "table";

                    this.findParams = new FindParam[] { fp };
                }

                return this.findParams;
            }
        }
              
        /// <summary>
        /// Defines the control's parent according to its type.
        /// </summary>
        public override Type[] ParentLocators
        {
            // The spin box is only located inside an editor found by EditorTranslator.
            get { return new Type[] { typeof(RadEditor.EditorTranslator) }; }
        }

        /// <summary>
        /// Translate capured mouse and keyboard events to browser actions.
        /// </summary>
        /// <param name="translatorLocatorElement">Translated root control element.</param>
        /// <param name="command">The captured data.</param>
        /// <param name="recordedDescriptor">The recorded action.</param>
        /// <returns>True if the action was translated.</returns>
        public bool TranslateCommand(Element translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            if (command.CommandType.BrowserCommandType == BrowserCommandType.Click)
            {
                // Clicks count only on anchor elements whose class is exactly one of the two
                // increase/decrease names; other clicks fall through and return false.
                if ((command.Element.TagName == "a") && (command.Element.GetAttributeValueOrEmpty("class") == "rade_SpinBoxIncrease"))
                {
                    recordedDescriptor = new EditorSpinBoxAction(translatorLocatorElement, RadEditorSpinBoxAction.Increase);
                    return true;
                }
                else if ((command.Element.TagName == "a") && (command.Element.GetAttributeValueOrEmpty("class") == "rade_SpinBoxDecrease"))
                {
                    recordedDescriptor = new EditorSpinBoxAction(translatorLocatorElement, RadEditorSpinBoxAction.Decrease);
                    return true;
                }
            }
            else if ((command.CommandType.BrowserCommandType == BrowserCommandType.SetText)) {
                // Any special action on the spin box is recorded as setting its text from the
                // command data, so Data must not be null.
                recordedDescriptor = new EditorSpinBoxSetTextAction(translatorLocatorElement, command.Data.ToString());
                return true;
            }
            return false;
        }

        /// <summary>
        /// This method returns an array of verifications that can be performed on the element.
        /// </summary>
        /// <returns>An array of verifications that can be performed on this element.</returns>
        public Type[] GetVerifications()
        {
            return new Type[] { typeof(EditorSpinBoxValueVerificationDescriptor) };
        }

    }
}
