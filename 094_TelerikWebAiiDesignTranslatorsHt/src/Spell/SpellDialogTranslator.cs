/*
 * Finds RadSpell dialogs on a page and turns recorded clicks on their buttons into
 * RadSpellDialogButtonClickActions. Locators find the dialog's div, and TranslateCommand resolves
 * the id of the clicked button and maps it to a DialogButtonType, returning false for anything it
 * does not recognize. It also lists the verification descriptors and the action type that are
 * available for this control.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Spell
{    
    public class SpellDialogTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Cache for the locator array. It is built on first access and reused after that.
        /// </summary>
        IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    // The single locator requires a div whose class attribute is matched with =~
                    // against "RadSpell RadSpell".
                    HtmlFindExpression expression = new HtmlFindExpression(new string[] { "class=~RadSpell RadSpell", "tagname=div" });

                    findExpressions = new HtmlFindExpression[] { expression };
                }

                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(RadSpellDialog);
            }
        }

        public override bool TranslateCommand(
            Element translatorLocatorElement,
            HtmlCapturedCommand command,
            out ActionDescriptor recordedDescriptor)
        {           
            recordedDescriptor = null;

            Element clickedElement = command.Element;

            // When the clicked element has the rfdInner class, the button id is taken from its
            // grandparent, two levels up. Otherwise it comes from the element itself.
            string id = clickedElement.CssClassAttributeValue.Contains("rfdInner") ?
                        clickedElement.Parent.Parent.IdAttributeValue :
                        clickedElement.IdAttributeValue;

            //SKIN: "_rfdSkinneddialogControl_";
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                // This starting value is overwritten by every matched case. An unmatched id
                // returns before it can be used.
                DialogButtonType actionType = DialogButtonType.Ignore;

                #region Find action type

                // Each button is accepted under two ids, with and without the "_rfdSkinned"
                // prefix. Both Cancel ids map to Close.
                switch (id)
                {
                    #region button contol ids

                    case "_rfdSkinneddialogControl_Ignore":
                    case "dialogControl_Ignore":
                        actionType = DialogButtonType.Ignore;
                        break;
                    case "_rfdSkinneddialogControl_IgnoreAll":
                    case "dialogControl_IgnoreAll":
                        actionType = DialogButtonType.IgnoreAll;
                        break;

                    case "_rfdSkinneddialogControl_AddCustom":
                    case "dialogControl_AddCustom":
                        actionType = DialogButtonType.AddCustom;
                        break;

                    case "_rfdSkinneddialogControl_Change":
                    case "dialogControl_Change":
                        actionType = DialogButtonType.Change;
                        break;

                    case "_rfdSkinneddialogControl_ChangeAll":
                    case "dialogControl_ChangeAll":
                        actionType = DialogButtonType.ChangeAll;
                        break;
                    case "_rfdSkinneddialogControl_Cancel":
                    case "dialogControl_Cancel":
                        actionType = DialogButtonType.Close;
                        break;

                    case "_rfdSkinneddialogControl_Undo":
                    case "dialogControl_Undo":
                        actionType = DialogButtonType.Undo;
                        break;

                    #endregion

                    // An unrecognized id returns false, and recordedDescriptor stays null.
                    default:
                        return false;
                }
                #endregion


                recordedDescriptor = new RadSpellDialogButtonClickActions(
                    translatorLocatorElement,
                    actionType);
                return true;
            }

            // Commands other than clicks are not translated, so recordedDescriptor stays null.
            return false;
        }

        public Type[] GetVerifications()
        {
            // Lists the five verification descriptor types that are offered for the spell dialog.
            return new Type[] { typeof(ControlToCheckVerificationDescriptor), typeof(SpellCheckTextVerificationDescriptor),
            typeof(LanguageVerificationDescriptor), typeof(DialogOpenerSkinVerificationDescriptor), typeof(SpellcheckedVerificationDescriptor)};
        }

        public override Type[] ControlActionTypes
        {
            // The only recorded action type is the button click action that TranslateCommand
            // creates.
            get { return new Type[] { typeof(RadSpellDialogButtonClickActions) }; }
        }
    }
}
