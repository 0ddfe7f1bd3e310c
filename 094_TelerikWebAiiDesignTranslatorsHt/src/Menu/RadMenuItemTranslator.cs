/*
 * Locates RadMenuItem elements inside a RadMenu and turns recorded browser or desktop commands on
 * them into MenuItemActionDescriptor steps. TranslateCommand checks the element actually hit and
 * the command type, then picks an action. Mouse over, mouse out and focus map to Open, Close and
 * Focus, and a desktop hover maps to Open. A click becomes Navigate, an Open/Close toggle, or a
 * plain Click, depending on the item and its parent menu. Item text always comes from the located
 * item element. GetVerifications lists the item-level checks.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using DesktopCommandType = ArtOfTest.Common.Design.DesktopCommandType;


namespace Telerik.WebAii.Design.Translators.Html.Menu
{
    public class RadMenuItemTranslator : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        /// <summary>
        /// Built on first use by Locators and then reused.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    // Matches li elements whose class attribute partially matches rmItem. The
                    // expression carries a hierarchy constraint built on an a element with class
                    // rmLink.
                    HtmlFindExpression hfe = new HtmlFindExpression("class=~rmItem", "tagname=li");
                    HtmlFindExpression hfeImg = new HtmlFindExpression("class=~rmLink", "tagname=a");
                    hfe.AddHierarchyConstraint(new HierarchyConstraint(hfeImg,1));
                    findExpressions = new IFindExpression[] {
                        hfe
                        };
                }
                return findExpressions;
            }
        }
        /// <summary>
        /// Items are located under elements found by RadMenuTranslator.
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                return new Type[] { typeof(RadMenuTranslator) };
            }
        }

        public override Type ControlType
        {
            get { return typeof(RadMenuItem); }
        }

        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Cleared first, so every false return leaves the out parameter null.
            recordedDescriptor = null;
                                                          
            // The class checks below use the element the command actually hit, which may be a
            // link, a text span or the li. Item text and the descriptor use
            // translatorLocatorElement, the located item.
            Element elem = (Element)command.Element;
            ElementType elementType = elem.ElementType;
            string cssClass = elem.CssClassAttributeValue;

            // Default only; every branch that returns true picks its action explicitly.
            MenuItemActionType actionType = MenuItemActionType.Open;
            // Because && binds tighter than ||, the condition is InvokeEvent together with any one
            // of the three element and class pairs.
            if (command.BrowserCommandType == BrowserCommandType.InvokeEvent
             && (elementType == ElementType.Anchor && cssClass.StartsWith("rmLink") 
             || elementType == ElementType.Span && cssClass.StartsWith("rmText")
             || elementType == ElementType.ListItem && cssClass.StartsWith("rmItem")))
            {
                // Only these three event names are recorded. Any other event returns false without
                // a descriptor.
                switch (command.Data.ToString())
                {
                    case "OnMouseOver":
                        actionType = MenuItemActionType.Open;
                        break;
                    case "OnMouseOut":
                        actionType = MenuItemActionType.Close;
                        break;
                    case "OnFocus":
                        actionType = MenuItemActionType.Focus;
                        break;
                    default:
                        return false;
                }
                string itemText = translatorLocatorElement.As<RadMenuItem>().Text;
                recordedDescriptor = new MenuItemActionDescriptor(translatorLocatorElement, actionType, itemText);
                return true;
            }
            
            else if (command.DesktopCommandType == DesktopCommandType.HoverOver)
            {
                string itemText = translatorLocatorElement.As<RadMenuItem>().Text;
                recordedDescriptor = new MenuItemActionDescriptor(translatorLocatorElement, MenuItemActionType.Open, itemText);
                return true;
            }

            else if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                if (elementType == ElementType.Anchor && cssClass.StartsWith("rmLink") ||
                    elementType == ElementType.Span && cssClass.StartsWith("rmText") ||
                    elementType == ElementType.ListItem && cssClass.StartsWith("rmItem"))
                {
                    RadMenuItem menuItem = translatorLocatorElement.As<RadMenuItem>();

                    string itemText = menuItem.Text;
                    // Navigation takes priority: an item that should navigate records Navigate
                    // with its URL, whatever the menu's settings.
                    if (menuItem.ShouldNavigate)
                    {
                        recordedDescriptor = new MenuItemActionDescriptor(translatorLocatorElement, MenuItemActionType.Navigate, itemText, menuItem.NavigateUrl);
                        return true;
                    }
                    
                    RadMenu testMenu = menuItem.Parent<RadMenu>();
                    // Toggle logic applies only when the parent menu opens on click and is not a
                    // grid filtering menu. All other clicks record a plain Click.
                    if (!testMenu.IsGridFilteringMenu && testMenu.ClickToOpen)
                    {
                        if (menuItem.Items.Count > 0)
                        {
                            // Example: clicking a closed item with 3 children records Open;
                            // clicking the same item while open records Close.
                            actionType = (menuItem.Opened ? MenuItemActionType.Close : MenuItemActionType.Open);
                        }
                        else
                        {
                            // A leaf item in a click-to-open menu records Click.
                            actionType = MenuItemActionType.Click;
                        }
                        recordedDescriptor = new MenuItemActionDescriptor(translatorLocatorElement, actionType, itemText);
                        return true;
                    }

                    recordedDescriptor = new MenuItemActionDescriptor(translatorLocatorElement, MenuItemActionType.Click, itemText);

                    return true;
                }
            }

            // Reached by clicks on other elements and by any other command type.
            return false;
        }

        /// <summary>
        /// Item-level checks offered for a located menu item: child count, state, index and
        /// navigate URL.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[]{
                typeof(MenuItemChildrenCountVerificationDescriptor),
                typeof(MenuItemStateVerificationDescriptor),
                typeof(MenuItemIndexVerificationDescriptor),
                typeof(MenuItemNavigateUrlVerificationDescriptor)
             };
        }

        /// <summary>
        /// MenuItemActionDescriptor is the only action type this translator produces.
        /// </summary>
        public override Type[] ControlActionTypes
        {
            get
            {
                return new Type[] { typeof(MenuItemActionDescriptor) };
            }
        }
    }
}
