using System;
using System.Collections.Generic;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Wraps a menu's root div and reaches its client-side object through $find on ClientId, so
    /// every script call depends on AssignElement having set clientId.
    /// </summary>
    internal class BaseMenu : HtmlDiv
    {
        private HtmlFindExpression expressionList;
        private IList<BaseMenuItem> allItems;
        private IList<BaseMenuItem> rootItems;
        private string clientId;

        public BaseMenu(Element element) : base(element)
        {
            InitializeMenuLocator();
        }

        public BaseMenu()
        {
            InitializeMenuLocator();
        }

        #region Overridden Properties

        /// <summary>
        /// Every CallMethod on the menu is evaluated against this expression, so it yields a usable
        /// object only after AssignElement has resolved clientId.
        /// </summary>
        public override string ClientSideLocator
        {
            get { return string.Format("$find('{0}')", ClientId); }
        }

        public override IFindExpression LocatorExpression
        {
            get { return expressionList; }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the client id of the menu.
        /// </summary>
        public string ClientId
        {
            get { return clientId; }
        }

        /// <summary>
        /// Gets the orientation of the menu.
        /// </summary>
        public MenuOrientationType OrientationType
        {
            get
            {
                // _flow is read as a field, not a method, so it has no call parentheses.
                var flow = CallMethod<int>("_flow");

                // Any flow value other than 0 or 1 falls through to Horizontal.
                MenuOrientationType value = MenuOrientationType.Horizontal;

                switch (flow)
                {
                    case 0:
                        value = MenuOrientationType.Vertical;
                        break;
                    case 1:
                        value = MenuOrientationType.Horizontal;
                        break;
                }

                return value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the menu is enabled.
        /// </summary>
        public bool Enabled
        {
            get { return CallMethod<bool>("get_enabled()"); }
        }

        /// <summary>
        /// Gets a value indicating whether the menu opens on click.
        /// </summary>
        public bool ClickToOpen
        {
            get { return CallMethod<bool>("get_clickToOpen()"); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the menu has been clicked.
        /// </summary>
        public bool Clicked
        {
            get { return CallMethod<bool>("get_clicked()"); }
            // The value is formatted as a lowercase script boolean literal, true or false.
            set { CallMethod<bool>(string.Format("set_clicked({0})", value ? "true" : "false")); }
        }

        /// <summary>
        /// Gets a value indicating whether root item scrolling is enabled.
        /// </summary>
        public bool EnableRootItemScroll
        {
            get { return CallMethod<bool>("_enableRootItemScroll"); }
        }

        /// <summary>
        /// Gets a value indicating whether the menu is a grid filtering menu.
        /// </summary>
        public bool IsGridFilteringMenu
        {
            // Throws if clientId was never resolved, since Contains is called on a null reference.
            get { return clientId.Contains("rfltMenu"); }
        }

        /// <summary>
        /// Gets the render mode of the menu.
        /// </summary>
        public RenderMode RenderMode
        {
            get
            {
                try
                {
                    // Menus whose script has no _renderMode make the call throw, and that exact
                    // exception type is mapped to Classic below.
                    var renderMode = CallMethod<int>("_renderMode");

                    // Values outside 1 to 4 stay Classic.
                    RenderMode value = RenderMode.Classic;

                    switch (renderMode)
                    {
                        case 1:
                            value = RenderMode.Classic;
                            break;
                        case 2:
                            value = RenderMode.Lightweight;
                            break;
                        case 3:
                            value = RenderMode.Native;
                            break;
                        case 4:
                            value = RenderMode.Mobile;
                            break;
                    }

                    return value;
                }
                catch (ExecuteCommandException ex)
                {
                    // The catch also admits subclasses; only the exact ExecuteCommandException
                    // type is treated as Classic, and subclasses are rethrown.
                    if (ex.GetType().Equals(typeof(ExecuteCommandException)))
                    {
                        return RenderMode.Classic;
                    }
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets all items of the menu.
        /// </summary>
        public IList<BaseMenuItem> AllItems
        {
            get
            {
                // Both lists are cached on first read and never cleared here, so items added or
                // shown afterwards are not reflected.
                if (allItems == null)
                {
                    // The script call comes before the DOM search, presumably so the client builds
                    // its item objects before the wrappers query them.
                    InitializeItems();
                    allItems = new List<BaseMenuItem>(Find.AllControls<BaseMenuItem>());
                }

                return allItems;
            }
        }

        /// <summary>
        /// Gets the root items of the menu.
        /// </summary>
        public IList<BaseMenuItem> RootItems
        {
            get
            {
                if (rootItems == null)
                {
                    // Level is a script call per item, so building this list costs one round trip
                    // for each item in the menu.
                    rootItems = new List<BaseMenuItem>(FindItems(item => item.Level == 0));
                }

                return rootItems;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Finds a menu item by its text.
        /// </summary>
        public BaseMenuItem FindItemByText(string itemText)
        {
            InitializeItems();
            return FindItem(item => item.Text == itemText);
        }

        /// <summary>
        /// Finds a menu item by its value.
        /// </summary>
        public BaseMenuItem FindItemByValue(string itemValue)
        {
            InitializeItems();
            return FindItem(item => item.ItemValue == itemValue);
        }

        /// <summary>
        /// Finds a menu item using a predicate.
        /// </summary>
        public BaseMenuItem FindItem(Predicate<BaseMenuItem> predicate)
        {
            InitializeItems();
            return Find.ByCustom(predicate);
        }

        /// <summary>
        /// Enables the menu.
        /// </summary>
        public void Enable()
        {
            CallMethod("enable()");
        }

        /// <summary>
        /// Disables the menu.
        /// </summary>
        public void Disable()
        {
            CallMethod("disable()");
        }

        /// <summary>
        /// Closes the menu.
        /// </summary>
        public void Close()
        {
            CallMethod("close()");
        }

        /// <summary>
        /// Focuses the menu.
        /// </summary>
        public override void Focus()
        {
            CallMethod("focus()");
        }

        /// <summary>
        /// Enables the client-side events of the menu.
        /// </summary>
        public void EnableEvents()
        {
            CallMethod("enableEvents()");
        }

        /// <summary>
        /// Disables the client-side events of the menu.
        /// </summary>
        public void DisableEvents()
        {
            CallMethod("disableEvents()");
        }

        /// <summary>
        /// Determines whether the Assert control is ready to assert
        /// </summary>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            // Only a validated element gets a client id; otherwise clientId stays as it was,
            // possibly null.
            if (ValidateControl())
            {
                string id = e.IdAttributeValue;
                // Context menus render without an id, so the id is taken from a related div found
                // in the neighbouring form.
                if (string.IsNullOrEmpty(id))
                {
                    // A grid filter menu is checked first and wins over the tree view context menu
                    // lookups.
                    var filterMenu = GetHtmlFormFromContextMenuDiv(BaseElement).Find.ByAttributes<HtmlDiv>("id=~rfltMenu");
                    if (filterMenu != null)
                    {
                        clientId = filterMenu.ID;
                        return;
                    }

                    string contextMenuId;
                    // The second lookup runs only when the first fails; if both fail, clientId is
                    // left unset.
                    if (HasTreeViewParent(BaseElement, "_MainContextMenu", out contextMenuId)
                        || HasTreeViewParent(BaseElement, "RadTreeViewContextMenu", out contextMenuId))
                    {
                        clientId = contextMenuId;
                    }
                }
                else
                {
                    // Strips a "_detached" suffix and everything after it, e.g. "Menu1_detached"
                    // gives "Menu1".
                    int detachedIndex = id.IndexOf("_detached", StringComparison.Ordinal);
                    clientId = detachedIndex == -1 ? id : id.Substring(0, detachedIndex);
                }
            }
        }

        /// <summary>
        /// Gets the form that follows the context menu div.
        /// </summary>
        public static HtmlForm GetHtmlFormFromContextMenuDiv(Element contextMenuDiv)
        {
            // Assumes the form is the second child of the div's parent and throws if it has fewer
            // than two children.
            return contextMenuDiv.Parent.Children[1].As<HtmlForm>();
        }

        private static bool HasTreeViewParent(Element menuItemsDivElement, string treeViewId, out string contextMenuId)
        {
            var contextMenuDiv = GetHtmlFormFromContextMenuDiv(menuItemsDivElement).Find.ByAttributes<HtmlDiv>("id=~" + treeViewId);
            // A div matching the id only counts when its parent carries the tree view CSS class
            // prefix.
            if (contextMenuDiv != null
                && contextMenuDiv.Parent<HtmlDiv>().CssClass.StartsWith("RadTreeView RadTreeView", StringComparison.Ordinal))
            {
                contextMenuId = contextMenuDiv.ID;
                return true;
            }

            contextMenuId = null;
            return false;
        }

        /// <summary>
        /// Finds all menu items matching a predicate.
        /// </summary>
        public IList<BaseMenuItem> FindItems(Predicate<BaseMenuItem> predicate)
        {
            InitializeItems();
            return new List<BaseMenuItem>(Find.AllByCustom(predicate));
        }

        /// <summary>
        /// Initializes the client-side items of the menu.
        /// </summary>
        public void InitializeItems()
        {
            CallMethod("get_allItems()");
        }

        protected void InitializeMenuLocator()
        {
            // Matches any div whose class contains "RadMenu RadMenu".
            expressionList = new HtmlFindExpression("class=~RadMenu RadMenu", "TagName=div");
        }

        #endregion
    }
}
