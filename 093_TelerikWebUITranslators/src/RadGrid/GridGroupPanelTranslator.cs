/*
 * Recognizes the group panel inside a RadGrid, turns recorded browser commands on it into
 * grid-specific actions, and lists the verification it offers. Locators find the panel as a div
 * whose id contains "_GroupPanel", searched under an element found by GridTranslator.
 * TranslateCommand turns a click on a sort button into a sort action and a drag of a group item
 * into an ungroup action. Any other command is left untranslated.
 */
using System;

using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadGrid
{
    #region GridGroupPanelTranslator
    public class GridGroupPanelTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        public GridGroupPanelTranslator() { }

        #region RadControlLocator Members

        public override FindParam[] Locators
        {
            get
            {
                // The locator array is built on first use and then reused on later calls.
                if (findParams == null)
                {
                    FindParam groupPanelParam = new FindParam(new string[] { string.Format("id=~{0}", "_GroupPanel") });
                    groupPanelParam.TagName = "div";
                    findParams = new FindParam[] { groupPanelParam };
                }
                return findParams;
            }
        }

        public override Type[] ParentLocators
        {
            get { return new Type[] { typeof(GridTranslator) }; }
        }

        #endregion

        #region IActionTranslator Members

        public bool TranslateCommand(Element translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            Element element = command.Element;
            ElementType elementType = element.ElementType;
            string cssClass = element.GetAttributeValueOrEmpty("class");

            if (command.CommandType.BrowserCommandType == BrowserCommandType.Click)
            {
                // Clicks are matched only when they hit an input whose class begins with "rgSort".
                // Other clicks fall through to return false without testing the drag case.
                if (elementType == ElementType.Input && cssClass.StartsWith("rgSort", StringComparison.Ordinal))
                {
                    // The parent's sibling tag index is recorded as the position of the clicked
                    // item.
                    int index = element.Parent.AbsoluteSiblingTagIndex;
                    // The sort order is what remains of the class; e.g. "rgSortAsc" becomes "Asc".
                    string sortOrder = cssClass.Replace("rgSort", string.Empty);
                    // Removes literal "&nbsp;" text so the recorded name holds only the visible
                    // label.
                    string text = element.Parent.InnerText.Replace("&nbsp;", string.Empty);
                    recordedDescriptor = new GroupPanelSortAction(translatorLocatorElement, index, text, sortOrder);
                    return true;
                }
            }
            else if (command.CommandType.DesktopCommandType == DesktopCommandType.DragDrop
                && elementType == ElementType.Td
                && cssClass.StartsWith("GroupPanelItems_", StringComparison.Ordinal))
            {
                // A drag counts as an ungroup only from a td whose class begins with
                // "GroupPanelItems_"; the cell's own text names the item.
                string text = element.InnerText.Replace("&nbsp;", string.Empty);
                recordedDescriptor = new DragToUngroupAction(translatorLocatorElement, text);
                return true;
            }

            // recordedDescriptor stays null for any command not handled above.
            return false;
        }

        #endregion

        #region IVerificationProvider Members

        public Type[] GetVerifications()
        {
            // GroupPanelItemsVerificationDescriptor is the only verification offered for the group
            // panel.
            return new Type[] { typeof(GroupPanelItemsVerificationDescriptor) };
        }

        #endregion

        #region Private Members and Properties
        private FindParam[] findParams;
        #endregion
    }
    #endregion
}
