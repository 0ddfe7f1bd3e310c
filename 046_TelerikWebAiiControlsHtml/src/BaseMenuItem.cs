using System;
using System.Collections.Generic;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Wraps a menu li; script calls go through the owning menu's $find, so menuId must be resolved
    /// in AssignElement.
    /// </summary>
    public class BaseMenuItem : HtmlContainerControl
    {
        private IFindExpression expressionList;
        private IList<BaseMenuItem> itemsList;
        private string menuId;
        private HtmlAnchor linkElement;
        private HtmlSpan spanElement;

        public BaseMenuItem()
        {
            InitializeMenuItemLocator();
        }

        public BaseMenuItem(Element element) : base(element)
        {
            InitializeMenuItemLocator();
        }

        #region Overridden Properties

        public override string ClientSideLocator
        {
            get
            {
                // If menuId was never resolved, the script receives $find('') and the call fails
                // on the client.
                return string.Format("$find('{0}')._extractItemFromDomElement({1})", menuId, base.GetElementByTagNameClientSideLocator);
            }
        }

        public override IFindExpression LocatorExpression
        {
            get { return expressionList; }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the navigate URL.
        /// </summary>
        public string NavigateUrl
        {
            get { return CallMethod<string>("get_navigateUrl()"); }
            set { CallMethod<string>(string.Format("set_navigateUrl('{0}')", value)); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance should navigate.
        /// </summary>
        /// <value>
        /// Returns true if the item has the NavigateUrl property set.
        /// </value>
        public bool ShouldNavigate
        {
            get
            {
                try
                {
                    // Reading the URL once here only probes whether the script call works; an
                    // ExecuteCommandException means "no navigation".
                    var navigateUrlSet = NavigateUrl;
                }
                catch (Exception ex)
                {
                    // Any other exception type is swallowed here, and the URL is then read again
                    // below, which can throw it again.
                    if (ex.GetType().Equals(typeof(ExecuteCommandException)))
                    {
                        return false;
                    }
                }

                // Empty URLs and anchor links containing "#" count as not navigating, e.g.
                // "page.aspx#top" gives false.
                if (NavigateUrl.Contains("#") || NavigateUrl == "")
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is enabled
        /// </summary>
        /// <value>
        /// True if is enabled; otherwise, false.
        /// </value>
        public bool Enabled
        {
            get { return CallMethod<bool>("get_enabled()"); }
            // The value is passed to the script as a boolean literal.
            set { CallMethod<bool>(string.Format("set_enabled({0})", value ? "true" : "false")); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is selected.
        /// </summary>
        /// <value>
        /// True if is selected; otherwise, false.
        /// </value>
        public bool Selected
        {
            get { return CallMethod<bool>("get_selected()"); }
        }

        /// <summary>
        /// Gets or Sets the displayed Text of an item.
        /// </summary>
        public string Text
        {
            get { return CallMethod<string>("get_text()"); }
            set { CallMethod<string>(string.Format("set_text('{0}')", (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'"))); }
        }

        /// <summary>
        /// Gets or Sets the Value of an item as string.
        /// </summary>
        public string ItemValue
        {
            get { return CallMethod<string>("get_value()")
                ; }
            set { CallMethod<string>(string.Format("set_value('{0}')", (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'"))); }
        }

        /// <summary>
        /// Gets the index of the item in the collection
        /// </summary>
        public int Index
        {
            get { return CallMethod<int>("get_index()"); }
        }

        /// <summary>
        /// Gets the level of an item.
        /// </summary>
        public int Level
        {
            get { return CallMethod<int>("get_level()"); }
        }

        /// <summary>
        /// Gets or Sets whether the item is currently focused
        /// </summary>
        public bool Focused
        {
            get { return CallMethod<bool>("get_focused()"); }
            set { CallMethod<bool>(string.Format("set_focused({0})", value ? "true" : "false")); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is opened.
        /// </summary>
        /// <value>
        /// True if is opened; otherwise, false.
        /// </value>
        public bool Opened
        {
            get
            {
                // Only a _state of exactly 1 counts as opened.
                var state = GetValue<int>("_state");
                if (state != 1)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is visible.
        /// </summary>
        /// <value>
        /// True if is visible; otherwise, false.
        /// </value>
        public bool Visible
        {
            get
            {
                //if the item is not visible client-side then it will not be in the AllItems collection
                //calling initializeItems to update the collection in case the visible attribute has been changed since creation of the control
                if (ItemType != MenuItemType.Classic)
                {
                    // Non-classic items find their menu as a DOM ancestor; classic items look it
                    // up by menuId inside the enclosing form.
                    Parent<BaseMenu>().InitializeItems();
                }
                else
                {
                    Parent<HtmlForm>().Find.ById(menuId).As<BaseMenu>().InitializeItems();
                }

                if (Level == 0)
                {
                    return CallMethod<bool>("get_visible()");
                }
                else
                {
                    // A child item counts as visible only while its parent item is open; its own
                    // visible flag is not checked.
                    return Parent<BaseMenuItem>().Opened;
                }
            }
        }

        /// <summary>
        /// Gets the RenderMode for the menu the item belongs to.
        /// </summary>
        public MenuItemType ItemType
        {
            get
            {
                try
                {

                    var renderMode = CallMethod<int>("get_menu()._renderMode");

                    MenuItemType value = MenuItemType.Classic;

                    // Render mode 3 is not mapped and stays Classic.
                    switch(renderMode){
                        case 1:
                            value = MenuItemType.Classic;
                            break;
                        case 2:
                            value = MenuItemType.Lightweight;
                            break;
                        case 4:
                            value = MenuItemType.Mobile;
                            break;
                    }

                    return value;

                }
                catch (ExecuteCommandException ex)
                {
                    // Only the exact exception type maps to Classic; subclasses are rethrown.
                    if (ex.GetType().Equals(typeof(ExecuteCommandException)))
                    {
                        return MenuItemType.Classic;
                    }
                    throw;
                }

            }
        }

        /// <summary>
        /// Gets the items of the item.
        /// </summary>
        public IList<BaseMenuItem> Items
        {
            get
            {
                if (itemsList == null)
                {
                    itemsList = new List<BaseMenuItem>(Find.AllControls<BaseMenuItem>());
                    // AllControls includes this item itself as the first match, so it is dropped;
                    // this assumes the list is never empty.
                    itemsList.RemoveAt(0); //Since the initial element is the menu Item
                }

                return itemsList;
            }
        }

        #endregion

        #region Override Functions

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            try
            {
                // A failed lookup leaves spanElement null, and a later Lightweight click on it
                // throws.
                spanElement = this.Find.ByAttributes("class=~rmLink").As<HtmlSpan>();
            }
            catch (Exception)
            {
                //probably the element is not a node
            }
            If.True(this.ValidateControl(), delegate
           {
               // Clears the child cache so a reassigned element does not keep stale children.
               itemsList = null;
               try
               {
                   menuId = Parent<BaseMenu>().ClientId;
               }
               catch (ArgumentNullException ex)
               {
                   // When there is no BaseMenu ancestor, the client id is taken from the div that
                   // holds the rmRootToggle span.
                   if (ex.GetType().Equals(typeof(ArgumentNullException)))
                   {
                       var span = this.Parent<HtmlForm>().Find.ByAttributes("class=~rmRootToggle").As<HtmlSpan>();
                       menuId = span.Parent<HtmlDiv>().ID;
                   }
               }
               catch (Exception)
               {
               }

               try
               {
                   linkElement = this.Find.ByAttributes("class=~rmLink").As<HtmlAnchor>();
               }
               catch (Exception)
               {
                   //probably the element is not a link
               }
           });
        }

        #endregion

        #region Methods

        /// <summary>
        /// Finds a menu item by its text using a predicate.
        /// </summary>
        /// <param name="predicate">The predicate to search for the menu item.</param>
        /// <returns>The menu item found, if existing; null if not.</returns>
        public BaseMenuItem FindItem(Predicate<BaseMenuItem> predicate)
        {
            // Initializes through a RadMenu ancestor, so this throws for items with no such
            // parent.
            Parent<RadMenu>().InitializeItems();
            return Find.ByCustom(predicate);
        }

        /// <summary>
        /// Selects the item.
        /// </summary>
        public void Select()
        {
            CallMethod("select()");
        }

        /// <summary>
        /// Simulates a mouse over on the item.
        /// </summary>
        public void Open()
        {
            CallMethod("open()");
        }

        /// <summary>
        /// Closes the item.
        /// </summary>
        public void Close()
        {
            CallMethod("close()");
        }

        /// <summary>
        /// Shows the item.        
        /// </summary>
        public void Show()
        {
            CallMethod("show()");
        }

        /// <summary>
        /// Hides the item (sets it display to none).
        /// </summary>
        public void Hide()
        {
            CallMethod("hide()");
        }

        /// <summary>
        /// Focuses the item.
        /// </summary>
        public override void Focus()
        {
            CallMethod("focus()");
        }

        /// <summary>
        /// Removes focus from the item.
        /// </summary>
        public void Blur()
        {
            CallMethod("blur()");
        }

        /// <summary>
        /// Focuses the item above.
        /// </summary>
        public void FocusPreviousItem()
        {
            CallMethod("focusPreviousItem()");
        }

        /// <summary>
        /// Focuses the item below.
        /// </summary>
        public void FocusNextItem()
        {
            CallMethod("focusNextItem()");
        }

        /// <summary>
        /// Focuses the first child.
        /// </summary>
        public void FocusFirstChild()
        {
            CallMethod("focusFirstChild()");
        }

        /// <summary>
        /// Focuses the last child.
        /// </summary>
        public void FocusLastChild()
        {
            CallMethod("focusLastChild()");
        }

        /// <summary>
        /// Clicks on the item.
        /// If has navigateUrl will navigate there.
        /// </summary>
        public void Click()
        {
            // Items with a URL go through Navigate(false), which mouse-clicks them.
            if (ShouldNavigate)
            {
                Navigate(false);
            }
            else
            {
                switch (ItemType)
                {
                    case (MenuItemType.Lightweight):
                        spanElement.Click();
                        break;
                    case (MenuItemType.Classic):
                    default:
                        linkElement.Click();
                        break;
                }
            }
        }

        /// <summary>
        /// Clicks on the item.        
        /// </summary>
        /// <param name="isClosing">when set, does not call focus before calling click()</param>
        public override void Click(bool isClosing)
        {
            if (ShouldNavigate)
            {
                Navigate(false);
            }
            else
            {
                base.Click(isClosing);
            }
        }

        /// <summary>
        /// Clicks on the item and navigate to its navigateUrl.
        /// </summary>
        public void Navigate()
        {
            Navigate(true);
        }

        /// <summary>
        /// Clicks the item and ensure it should navigate.
        /// </summary>
        /// <param name="ensureShouldNavigate">throws exception if fails to navigate</param>
        public virtual void Navigate(bool ensureShouldNavigate)
        {
            // Checking visibility refreshes the menu's client items as a side effect.
            if (!Visible)
            {
                throw new InvalidOperationException("Cannot perform an action on the item while hidden. Please make sure it is visible first!");
            }

            // With ensureShouldNavigate false, an item without a URL is clicked once here; an
            // item with a URL is only mouse-clicked below.
            if (!ensureShouldNavigate && !ShouldNavigate)
            {
                switch (ItemType)
                {
                    case (MenuItemType.Lightweight):
                        spanElement.Click();
                        break;
                    case (MenuItemType.Classic):
                    default:
                        linkElement.Click();
                        break;
                }
            }

            if (ShouldNavigate)
            {
                switch (ItemType)
                {
                    case (MenuItemType.Lightweight):
                        spanElement.MouseClick();
                        break;
                    case (MenuItemType.Classic):
                    default:
                        linkElement.MouseClick();
                        break;
                }
            }
            else
            {
                // This throws even after the click above, whenever the item has no URL.
                throw new InvalidOperationException("Cannot navigate -- NavigateURL is not set!");
            }
        }

        protected virtual void InitializeMenuItemLocator()
        {
            var expressionList = new HtmlFindExpression("class=~rmItem"
                                             , "tagname=li");
            this.expressionList = expressionList;
        }
        #endregion
    }
}
