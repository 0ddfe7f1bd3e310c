/*
 * Recognises panel bar items and turns user actions on them into item action descriptors. Locators
 * matches li elements whose class matches rpItem and that have a child with a class matching
 * rpLink; ParentLocators places them under the panel bar translator. TranslateCommand reads the
 * item's state at record time to choose the action, and GetVerifications lists the item checks
 * offered.
 */
using System;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadPanelBar
{
    public class PanelBarItemTranslator : Telerik.Web.UI.Translators.Common.RadControlLocator, IActionTranslator, IVerificationProvider
    {
        private FindParam[] findParams = null;

        public override FindParam[] Locators
        {
            get
            {
                // The locator is built once and cached for later reads.
                if (findParams == null)
                {
                    FindParam findParam = new FindParam(
                        new string[] { "class=~rpItem" });
                    findParam.TagName = "li";
                    findParam.Constraints = new FindParamConstraint[]
                    {
                        new FindParamConstraint(
                            FindParamConstraintType.HasChildByCssAttributes,
                            new FindParam(
                                new string[] { "class=~rpLink" }))
                    };
                    findParams = new FindParam[] { findParam };
                }
                return findParams;
            }
        }

        public override Type[] ParentLocators
        {
            get
            {
                return new Type[] { typeof(PanelBarTranslator) };
            }
        }

        public bool TranslateCommand(Element translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            Element commandElement = command.Element;
            RadPanelBarItemHtmlControl item = translatorLocatorElement.As<RadPanelBarItemHtmlControl>();
            if (command.CommandType.BrowserCommandType == BrowserCommandType.Click)
            {
                // The Focus default is always replaced on a click: an item with children records
                // Collapse if it is open and Expand if it is closed, and a leaf records Select.
                PanelBarItemActionType type = PanelBarItemActionType.Focus;
                if (item.HasChildren)
                    type = item.Expanded ? PanelBarItemActionType.Collapse : PanelBarItemActionType.Expand;
                else
                    type = PanelBarItemActionType.Select;
                // The item text is captured with the action at record time.
                recordedDescriptor = new RadPanelBarItemActionDescriptor(translatorLocatorElement,
                    type, item.Text);
                return true;
            }
            else if (command.CommandType.BrowserCommandType == BrowserCommandType.InvokeEvent && command.Data.ToString().Equals("OnFocus"))
            {
                recordedDescriptor = new RadPanelBarItemActionDescriptor(translatorLocatorElement,
                    PanelBarItemActionType.Focus, item.Text);
                return true;
            }
            return false;
        }

        public Type[] GetVerifications()
        {
            return new Type[] { typeof(PanelBarItemIndexVerificationDescriptor), 
                                typeof(PanelBarItemChildrenCountVerificationDescriptor), 
                                typeof(PanelBarItemStateVerificationDescriptor) };
        }
    }
}
