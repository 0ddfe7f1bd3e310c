/*
 * Recognizes menu items for recording and turns mouse and click commands on them into menu item
 * action descriptors. Locators describes an item as an li whose class contains rmItem and that has
 * a child a whose class contains rmLink. ParentLocators places the item under RadMenuTranslator.
 * TranslateCommand checks the element the command hit, maps the command type and event name to an
 * action, and builds the descriptor around the located item element. GetVerifications lists the
 * three verification types offered for an item.
 */
using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadMenu
{
    public class RadMenuItemTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Built on the first read of Locators and reused on every read after that.
        /// </summary>
        private FindParam[] findParams;

        public override FindParam[] Locators
        {
            get
            {
                if (this.findParams == null)
                {
                    FindParam item = new FindParam(new string[] { "class=~" + "rmItem" });
                    item.TagName = "li";

                    FindParam tag = new FindParam(new string[] { "class=~rmLink" });
                    tag.TagName = "a";
                    // Requires that child link, so an li with an rmItem class but no rmLink child
                    // does not match.
                    item.Constraints = new FindParamConstraint[] { new FindParamConstraint(FindParamConstraintType.Child, tag) };

                    this.findParams = new FindParam[] { item };
                }
                return this.findParams;
            }
        }

        public override Type[] ParentLocators
        {
            get
            {
                return new Type[] { typeof (RadMenuTranslator)};
            }
        }

        public bool TranslateCommand(Element translatorLocatorElement, CapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            Element element = command.Element;
            ElementType elementType = element.ElementType;
            string attributeValueOrEmpty = element.GetAttributeValueOrEmpty("class");
            // A hit counts as an item only when an anchor, label or list item has a class starting
            // with rmLink, rmText or rmItem respectively. StartsWith is ordinal, so "rmLink
            // rmFocused" matches but "x rmLink" does not.
            bool isItemElement =
                ((elementType == ElementType.Anchor) && attributeValueOrEmpty.StartsWith("rmLink", StringComparison.Ordinal)) ||
                ((elementType == ElementType.Label) && attributeValueOrEmpty.StartsWith("rmText", StringComparison.Ordinal)) ||
                ((elementType == ElementType.ListItem) && attributeValueOrEmpty.StartsWith("rmItem", StringComparison.Ordinal));

            // Mouse events arrive as InvokeEvent with the event name in command.Data; events other
            // than over, out and focus are left for other translators.
            if (command.CommandType.BrowserCommandType == BrowserCommandType.InvokeEvent)
            {
                if (isItemElement)
                {
                    // The initial Open is overwritten in each named case, and the default case
                    // returns false before it is used.
                    MenuItemActionType actionType = MenuItemActionType.Open;
                    switch ((command.Data).ToString())
                    {
                        case "OnMouseOver":
                            {
                                actionType = MenuItemActionType.Open;
                                break;
                            }
                        case "OnMouseOut":
                            {
                                actionType = MenuItemActionType.Close;
                                break;
                            }
                        case "OnFocus":
                            {
                                actionType = MenuItemActionType.Focus;
                                break;
                            }
                        default:
                            {
                                return false;
                            }

                    }
                    // The descriptor targets the located item element but takes its text from the
                    // element that was hit, which may be the inner link or label.
                    recordedDescriptor = new MenuItemActionDescriptor(translatorLocatorElement, actionType, element.InnerText);
                    return true;
                }
            }
            else if (command.CommandType.BrowserCommandType == BrowserCommandType.Click)
            {
                if (isItemElement)
                {
                    // A click on any part of an item records a Click action with that part's inner
                    // text.
                    recordedDescriptor = new MenuItemActionDescriptor(translatorLocatorElement, MenuItemActionType.Click, element.InnerText);
                    return true;
                }
            }
            // Any other command type, or a hit on a non-item element, leaves recordedDescriptor
            // null and returns false.
            return false;
        }

        public Type[] GetVerifications()
        {            
            // Together these three types are the verifications offered for a menu item.
            return new Type[] { typeof(MenuItemChildrenCountVerificationDescriptor), typeof(MenuItemStateVerificationDescriptor), typeof(MenuItemIndexVerificationDescriptor) };
        }
    }
}
