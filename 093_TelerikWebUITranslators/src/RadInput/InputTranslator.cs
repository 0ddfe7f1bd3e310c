/*
 * Recognizes input controls on a page, turns captured browser commands inside them into
 * input-specific recorded actions, and lists the verifications offered for them. Locators supplies
 * two find rules, one for div and one for span elements, both matching the class against
 * RadInput_; they are built once and then cached. TranslateCommand maps a set-text command to a
 * value-setting action. It maps a click on a spin anchor or on the go-button anchor to their own
 * actions. Any other command returns false with a null descriptor.
 */
using System;
using System.Windows.Forms;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using MC = ArtOfTest.WebAii.Design.Translation.MessageConstants;


namespace Telerik.Web.UI.Translators.RadInput
{
    public class InputTranslator :
        RadControlLocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Null until Locators is first read, then holds the same two-element array for later
        /// reads.
        /// </summary>
        private FindParam[] findParams;

        public override ArtOfTest.WebAii.ObjectModel.FindParam[] Locators
        {
            get
            {
                // Built lazily, so each later read returns this same array instance.
                if (findParams == null)
                {
                    FindParam fpDiv = new FindParam(new string[] { "class=~RadInput_" });
                    fpDiv.TagName = "div";
                    FindParam fpSpan = new FindParam(new string[] { "class=~RadInput_" });
                    fpSpan.TagName = "span";
                    findParams = new FindParam[] { fpDiv, fpSpan };
                }

                return findParams;
            }
        }

        #region IActionTranslator Members

        public bool TranslateCommand(Element translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.CapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Set up front so every false return leaves the out value null.
            recordedDescriptor = null;
            Element element = command.Element;
            ElementType elementType = element.ElementType;
            string id = element.IdAttributeValue;
            // The empty-string fallback lets the class comparisons below run without a null check.
            string clss = element.GetAttributeValueOrEmpty("class");

            if (command.CommandType.BrowserCommandType == BrowserCommandType.SetText)
            {
                // The captured data becomes the text value to set, and the locator element, not
                // the clicked inner element, is the target.
                recordedDescriptor = new SetInputValueAction(translatorLocatorElement, command.Data.ToString());
                return true;
            }
            else if (command.CommandType.BrowserCommandType == BrowserCommandType.Click)
            {
                if (elementType == ElementType.HtmlAnchor)
                {
                    HtmlAnchor anchor = element.As<HtmlAnchor>();
                    // The enclosing input control's client id is needed to recognize its button,
                    // whose id is that client id plus _GoButton. For example, client id Box1 makes
                    // Box1_GoButton the go button.
                    string clientID = anchor.Parent<RadInputHtmlControl>().ClientId;
                    // The class must equal riUp or riDown exactly, so an anchor carrying extra
                    // classes besides these does not match.
                    if (clss.Equals("riUp") || clss.Equals("riDown"))
                    {
                        // Both the locator element and the clicked anchor are passed to the spin
                        // action.
                        recordedDescriptor = new NumericSpinAction(translatorLocatorElement, element);
                        return true;
                    }
                    else if (id.Equals(clientID + "_GoButton"))
                    {
                        recordedDescriptor = new TextBoxButtonClickAction(translatorLocatorElement);
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        #region IVerificationProvider Members

        /// <summary>
        /// Builds a new array of the verification descriptor types on each call.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[] 
                {
                     typeof(InputValueVerificationDescriptor),
                    typeof(InputTextVerificationDescriptor),
                    typeof(InputStateVerificationDescriptor),
                    typeof(EmptyMessageVerificationDescriptor),
                    typeof(CaretPositionVerificationDescriptor),
                    typeof(AutoPostBackVerificationDescriptor),
                    typeof(PasswordVerificationDescriptor), 
                    typeof(MultilineVerificationDescriptor),
                    typeof(TextBoxLabelVerificationDescriptor), 
                    typeof(TextBoxButtonVerificationDescriptor),
                    typeof(NumericNegativeValueVerificationDescriptor),
                    typeof(DateInputSelectedDateVerificationDescriptor)
                };
        }
        #endregion
    }
}
