using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.ListBox
{
    /// <summary>
    /// RadListBox Translator class.
    /// </summary>
    public class ListBoxTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Built lazily on first access and then reused for the translator's lifetime.
        /// </summary>
        private IFindExpression[] findExpressions;

        /// <summary>
        /// The RadListBox is rendered within a DIV tag.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    // A partial class match on a div, so wrappers carrying extra classes still
                    // qualify.
                    HtmlFindExpression findByClass = new HtmlFindExpression(new string[] { "class=~RadListBox RadListBox", "tagname=div" });
                    findExpressions = new HtmlFindExpression[] { findByClass };
                }
                return findExpressions;
            }
        }

        /// <summary>
        /// This the type of the HtmlControl that this translator 
        /// supports/translates.
        /// </summary>
        public override System.Type ControlType
        {
            get
            {
                return typeof(RadListBox);
            }
        }

        /// <summary>
        /// This method is called when the runtime browser has completed a navigation and any 
        /// element on the current window needs to be translated into the corresponding
        /// action descriptor.
        /// 
        /// </summary>
        /// <param name="translatorLocatorElement">An element pointing to the center of the 
        /// Supported and locatable custom control</param>
        /// <param name="command">Description of the browser command that was applied on the 
        /// target element.</param>
        /// <param name="recordedDescriptor">[out] An instance of an action descriptor that represents the translated 
        /// browser command</param>
        /// <returns></returns>
        public override bool TranslateCommand(
            Element translatorLocatorElement,
            HtmlCapturedCommand command,
            out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            // Current element that was captured from browser.
            Element targetElement = (Element)command.Element;

            ElementType type = targetElement.ElementType;
            // Delete is the value used when the anchor class matches none of the checks below, so
            // an unknown button records as Delete.
            ButtonActionType actionType = ButtonActionType.Delete; // Default Value
            /// We should only handle here the buttons action. If the action type is not one of the
            /// 7 buttons used by the ListBox, return false and let other translators handle the recorded action.
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                /// Clicking on any of the buttons inside the ListBox will be targeted to the button inside the <a> tag. 
                /// We need to check for the span, which is nested inside the <a> tag to locate the required <a> tag for the
                /// CssClass verification.
                ///" <td class="rlbButtonsCell" align="center">
                ///  <a  id="listBoxAgentsRemaining_MoveUpButton" title="Move Up" class="rlbButton rlbMoveUp rlbButtonMoveUp"
                /// href="javascript:__doPostBack('listBoxAgentsRemaining','MoveUp;{};True');">
                ///  <span class="rlbOuter">
                ///  <span class="rlbMiddle">
                /// <span class="rlbInner rlbText">Move Up</span>
                /// </span>
                /// </span></a>
                /// </td>"
                if (type == ElementType.Span && targetElement.CssClassAttributeValue.Contains("rlbButtonText"))
                {
                    // Throws if the span has no anchor ancestor; the check above relies on the
                    // rlbButtonText span always sitting inside one.
                    string buttonCssClass = targetElement.As<HtmlSpan>().Parent<HtmlAnchor>().CssClass;

                    // Containment checks are order sensitive: the TransferAll classes must be
                    // tested before TransferFrom and TransferTo, because "rlbTransferAllFrom" does
                    // not contain "rlbTransferFrom" but a looser check could match wrongly.
                    if (buttonCssClass.Contains("rlbDelete"))
                    {
                        actionType = ButtonActionType.Delete;
                    }
                    else if (buttonCssClass.Contains("rlbMoveDown"))
                    {
                        actionType = ButtonActionType.MoveDown;
                    }
                    else if (buttonCssClass.Contains("rlbMoveUp"))
                    {
                        actionType = ButtonActionType.MoveUp;
                    }
                    else if (buttonCssClass.Contains("rlbTransferAllFrom"))
                    {
                        // Kept ahead of the single-transfer checks so a TransferAll button is
                        // never matched by a shorter class name.
                        actionType = ButtonActionType.TransferAllFrom;
                    }
                    else if (buttonCssClass.Contains("rlbTransferAllTo"))
                    {
                        actionType = ButtonActionType.TransferAllTo;
                    }
                    else if (buttonCssClass.Contains("rlbTransferFrom"))
                    {
                        actionType = ButtonActionType.TransferFrom;
                    }
                    else if (buttonCssClass.Contains("rlbTransferTo"))
                    {
                        actionType = ButtonActionType.TransferTo;
                    }
                    // Every matched button span produces a step, whichever action type was chosen.
                    recordedDescriptor = new ButtonAction(translatorLocatorElement, actionType);
                    return true;
                }
                else
                {
                    // Clicks elsewhere in the list box fall through to the item translator or to
                    // others.
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Verifications
        /// </summary>
        /// <returns></returns>
        public System.Type[] GetVerifications()
        {
            // Offered on the list box itself: count, selected indices and button position.
            return new System.Type[] 
            {
                // Count the RadListBoxItems including Checked, Unchecked, Selected, Unselected
                typeof(ListBoxItemCountVerificationDescriptor),
                // Get the selected item indices (Verify an array of selected item indices)
                typeof(ListBoxSelectedIndexVerificationDescriptor),
                // Verify the position of the buttons (rows/columns)
                typeof(ListBoxButtonPositionVerificationDescriptor)
            }; 
        }

        /// <summary>
        /// Returns all of the acion types supported by this translator.
        /// </summary>
        public override System.Type[] ControlActionTypes
        {
            get
            {
                return new System.Type[]
                {
                    typeof(ButtonAction)
                };
            }
        }
    }
}
