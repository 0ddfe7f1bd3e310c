/*
 * Wraps a menu's root div and drives its client-side object by calling script methods through the
 * expression in ClientSideLocator. AssignElement works out the client id that expression needs:
 * the element's own id, or, when the element has none, the id of a matching context-menu div in
 * the form. Every item lookup first calls InitializeItems, then searches the menu's item controls
 * by text, value, level or a custom predicate. OpenedItem and FocusedItem read an item's text from
 * the client and map it back to an item control through FindItemByText.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.Web.UI.Translators.RadMenu
{
    public class RadMenuHtmlControl : HtmlDiv
    {
        /// <summary>
        /// Default locator, set by both constructors: a div whose class matches "RadMenu RadMenu".
        /// </summary>
        private FindParam slocator;
        private string clientId;

        public RadMenuHtmlControl(Element element)
            : base(element)
        {
            InitializeMenuLocator();
        }

        public RadMenuHtmlControl()
        {
            InitializeMenuLocator();
        }

        public override string ClientSideLocator
        {
            // Built from clientId. Until AssignElement sets that field, the result is $find(''),
            // because a null argument formats as empty text.
            get { return String.Format("$find('{0}')", ClientId); }
        }

        public override FindParam Locator
        {
            get { return slocator; }
        }

        public string ClientId
        {
            get { return clientId; }
        }

        public RadMenuItemHtmlControl OpenedItem
        {
            get
            {
                // A null result means no item is returned. Otherwise the item is found by its
                // text, so items that share the same text cannot be told apart here.
                var textOfItem = CallMethod<string>("get_openedItem().get_text()", null);

                if (textOfItem != null)
                {
                    return FindItemByText(textOfItem);
                }

                return null;
            }
        }

        public RadMenuItemHtmlControl FocusedItem
        {
            get
            {
                var textOfItem = CallMethod<string>("get_focusedItem().get_text()", null);
                if (textOfItem != null)
                {
                    return FindItemByText(textOfItem);
                }

                return null;
            }
        }

        public bool Enabled
        {
            get { return CallMethod<bool>("get_enabled()"); }
        }

        public bool Clicked
        {
            get { return CallMethod<bool>("get_clicked()"); }
            // Writes the literal call set_clicked(true) or set_clicked(false); the value the call
            // returns is discarded.
            set { CallMethod<bool>(string.Format("set_clicked({0})", value ? "true" : "false")); }
        }

        public IList<RadMenuItemHtmlControl> AllItems
        {
            get
            {
                InitializeItems();
                // Copying into a new List gives callers a list they can change without touching
                // the find results.
                return new List<RadMenuItemHtmlControl>(Find.AllControls<RadMenuItemHtmlControl>());
            }
        }

        public IList<RadMenuItemHtmlControl> RootItems
        {
            get
            {
                InitializeItems();
                // Root items are those whose Level is 0.
                return FindItemsByLevel(0);
            }
        }

        public RadMenuItemHtmlControl FindItemByText(string itemText)
        {
            return FindItem(delegate(RadMenuItemHtmlControl item) { return item.Text == itemText; });
        }

        public RadMenuItemHtmlControl FindItemByValue(string itemValue)
        {
            return FindItem(delegate(RadMenuItemHtmlControl item) { return item.ItemValue == itemValue; });
        }

        public RadMenuItemHtmlControl FindItem(Predicate<RadMenuItemHtmlControl> predicate)
        {
            InitializeItems();
            return Find.ByCustom(predicate);
        }

        public IList<RadMenuItemHtmlControl> FindItemsByLevel(int level)
        {
            return FindItems(delegate(RadMenuItemHtmlControl item) { return item.Level == level; });
        }

        public IList<RadMenuItemHtmlControl> FindItems(Predicate<RadMenuItemHtmlControl> predicate)
        {
            InitializeItems();
            return new List<RadMenuItemHtmlControl>(Find.AllByCustom(predicate));
        }

        public void Enable()
        {
            CallMethod("enable()");
        }

        public void Disable()
        {
            CallMethod("disable()");
        }

        public void Close()
        {
            CallMethod("close()");
        }

        public void Focus()
        {
            CallMethod("focus()");
        }

        public void EnableEvents()
        {
            CallMethod("enableEvents()");
        }

        public void DisableEvents()
        {
            CallMethod("disableEvents()");
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            if (ValidateControl())
            {
                var menuId = e.IdAttributeValue;

                // An element with no id takes its client id from a form div whose id matches
                // _rfltMenu. Failing that, it uses a div matching _MainContextMenu, but only if
                // that div's parent class starts with "RadTreeView RadTreeView_". If neither is
                // found, clientId keeps its earlier value.
                if (String.IsNullOrEmpty(menuId))
                {
                    // search for the contextmenu div
                    var div =
                        Parent<HtmlForm>().Find.ByAttributes<HtmlDiv>("id=~_rfltMenu");
                    if (div != null)
                    {
                        clientId = div.ID;
                    }
                    else
                    {
                        var treeMenu = Parent<HtmlForm>().Find.ByAttributes<HtmlDiv>("id=~_MainContextMenu");
                        // Uses an ordinal prefix test on the parent's class, which is empty when
                        // the attribute is missing, so the test then fails instead of throwing.
                        if (treeMenu != null && treeMenu.Parent<HtmlDiv>().BaseElement.GetAttributeValueOrEmpty("class").
                                                    StartsWith("RadTreeView RadTreeView_", StringComparison.Ordinal))
                        {
                            clientId = treeMenu.ID;
                        }
                    }
                }
                else
                {
                    // use the id of the source element
                    clientId = menuId;
                }
            }
        }

        public void InitializeItems()
        {
            // The result of get_allItems() is ignored; the call is made only for its effect, and
            // it runs before every item search in this class.
            CallMethod("get_allItems()");
        }

        private void InitializeMenuLocator()
        {
            // Both the class match and the div tag must hold for an element to be located as a
            // menu.
            slocator = new FindParam(new[] { "class=~RadMenu RadMenu" });
            slocator.TagName = "div";
        }
    }
}
