/*
 * Recognizes toolbar items and records actions on them. An item is an li whose class contains
 * rtbItem, accepted only when constraints tied to a wrap anchor and the toolbar div also hold. The
 * translator is nested under ToolBarTranslator. Clicks and OnFocus events become
 * ToolBarItemActionDescriptor objects that carry the item's sibling tag index. Other commands
 * return false. Text, index and state verifications are offered for recorded items.
 */
using System;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using System.Security.Permissions;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadToolBar
{
    public class ToolBarItemTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        private FindParam[] findParams;

        #region Locators & Parent Locators

        public override FindParam[] Locators
        {
            get
            {
                // Built on first access and cached, so the constraint objects are created only
                // once per translator.
                if (findParams == null)
                {
                    // Toolbar item locator param
                    FindParam item = new FindParam("class=~rtbItem");
                    item.TagName = "li";

                    // Toolbar wrap locator param
                    FindParam rtbWrapFindParam = new FindParam("class=~rtbWrap");
                    rtbWrapFindParam.TagName = "a";

                    // Toolbar locator param
                    FindParam radToolBarFindParam = new FindParam("class=~RadToolBar RadToolBar_");
                    radToolBarFindParam.TagName = "div";

                    // Both constraints must hold for an li to count as an item. One relates it to
                    // an anchor with class rtbWrap and the other to a div with the RadToolBar
                    // class.
                    item.Constraints = new FindParamConstraint[] 
                    {
                       new FindParamConstraint(1, rtbWrapFindParam),
                       new FindParamConstraint(-5, radToolBarFindParam)
                    };

                    findParams = new FindParam[] { item};
                }
                return findParams;
            }
        }

        public override Type[] ParentLocators
        {
            // Lists ToolBarTranslator as the parent, so items are handled within a toolbar.
            get { return new Type[] { typeof(ToolBarTranslator) }; }
        }
        #endregion

        #region ActionTranslator

        public bool TranslateCommand(Element translatorLocatorElement,
                               CapturedCommand command,
                               out ActionDescriptor recordedDescriptor)
        {
            // Cleared up front, so every false return leaves the out parameter null.
            recordedDescriptor = null;
            Element itemElement = command.Element;
            // The index comes from the element the command was captured on, not from the located
            // item element, and is stored in both descriptor kinds.
            int index = itemElement.AbsoluteSiblingTagIndex;
            CommandType commandType = command.CommandType;
            // Clicks are tested first, so an InvokeEvent is considered only when the command is
            // not a click.
            if (commandType.BrowserCommandType == BrowserCommandType.Click)
            {
                recordedDescriptor = new ToolBarItemActionDescriptor(translatorLocatorElement, ToolBarItemActionType.Click, index);
                
                return true;
            }

            else if (command.CommandType.BrowserCommandType == BrowserCommandType.InvokeEvent
                && command.Data.ToString().Equals("OnFocus"))
            {
                recordedDescriptor = new ToolBarItemActionDescriptor(translatorLocatorElement, ToolBarItemActionType.Focus, index);
                return true;
            }
            else
            {
                // Any other command type, or an event other than OnFocus, is not translated.
                return false;
            }
        }

        #endregion ActionTranslator

        #region VerificationProvider

        public Type[] GetVerifications()
        {
            // The three descriptor types offered here, in order, are the text, index and state
            // checks.
            return new Type[]
            {
                typeof (ToolBarItemTextVerificationDescriptor), // verify Text
                typeof (ToolBarItemIndexVerificationDescriptor), // verify Index
                typeof (ToolBarItemStateVerificationDescriptor) // verify IsChecked
            };
        }
        #endregion
    }
}
