/*
 * Translator for RadComboBox. It finds the combo by its wrapper div, turns recorded browser
 * commands on it into combo-specific actions, and lists the verifications the combo supports. A
 * click on the arrow input becomes an open or close toggle, depending on the current drop-down
 * state. A set-text command becomes a ComboBoxSetTextAction, and any other command is left
 * untranslated.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility;

using Telerik.Web.UI.Translators;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadComboBox
{
    public class ComboBoxTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {

        #region Constructor

        public ComboBoxTranslator()
            : base()
        { }

        #endregion

        private FindParam[] findParams;
        public override FindParam[] Locators
        {
            get
            {
                // Built on first read and cached, so each later read returns the same array.
                if (findParams == null)
                {
                    // The class text must contain the two-word sequence, so "RadComboBox
                    // RadComboBox_Default" matches, but a div with a single "RadComboBox" class
                    // does not.
                    FindParam parentFindParam = new FindParam("class=~RadComboBox RadComboBox"); 
                    parentFindParam.TagName = "div";

                    findParams = new FindParam[] { parentFindParam };
                }

                return findParams;
            }
        }

        #region IActionTranslator Methods

        public bool TranslateCommand(Element translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            Element element = command.Element;

            // The arrow is recognised by its id: a combo with id "RadComboBox1" has its arrow
            // input at "RadComboBox1_Arrow".
            if (command.CommandType.BrowserCommandType == BrowserCommandType.Click
                && element.ElementType == ElementType.HtmlInput
                && element.IdAttributeValue.Equals(translatorLocatorElement.IdAttributeValue + "_Arrow"))
            {
                var dropDownVisible = translatorLocatorElement.As<RadComboBoxHtmlControl>().DropDownVisible;
                // If the drop-down is open at this point, Close is recorded; if it is closed, Open
                // is recorded.
                var actionType = dropDownVisible ? DropDownToggleActionType.Close : DropDownToggleActionType.Open;
                recordedDescriptor = new DropDownToggleAction(translatorLocatorElement, actionType);
                return true;
            }
            else if (command.CommandType.BrowserCommandType == BrowserCommandType.SetText)
            {
                // The command's Data is stored as text.
                recordedDescriptor = new ComboBoxSetTextAction(translatorLocatorElement, command.Data.ToString());
                return true;
            }

            // Returning false with a null descriptor means nothing was recorded for this command.
            return false;
        }

        #endregion

        #region IVerificationProvider Members

        /// <summary>
        /// Six verification types, one for each supported check.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[] 
            { 
                typeof(ComboBoxTextIsOrIsNotVerificationDescriptor),
                typeof(ComboBoxTextComparisonVerificationDescriptor),
                typeof(ComboBoxSelectedIndexVerificationDescriptor),
                typeof(ComboBoxItemsCountVerificationDescriptor),
                typeof(DropDownOpenVerificationDescriptor),
                typeof(ComboBoxEnabledVerificationDescriptor)
            };
        }

        #endregion
    }
}
