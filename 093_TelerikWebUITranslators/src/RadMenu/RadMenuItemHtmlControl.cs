#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using HtmlControl = ArtOfTest.WebAii.Controls.HtmlControls.HtmlControl;
using ArtOfTest.WebAii.Design.Exceptions;

#endregion

/// <summary>
///  All classes in this namespace extend Html controls that would be 
///  recognized as specific html controls when a LocatorBuilder is marked
///  with a RecognizerAttribute.
/// 
///  All Html control classes extend from their default html control classes
/// </summary>
namespace Telerik.Web.UI.Translators.RadMenu
{
    #region RadMenuItemHtmlControl

    /// <summary>
    /// Represents RadMenu control item.
    /// </summary>
    public class RadMenuItemHtmlControl : HtmlContainerControl
    {
        /// <summary>
        /// Holds the Find expression of this control.
        /// </summary>
        FindParam slocator;

        /// <summary>
        /// Client ID of the owning menu, set in AssignElement only when the element passes
        /// ValidateControl. ClientSideLocator depends on it.
        /// </summary>
        string menuId;

        /// <summary>
        /// Constructs a new instance of RadMenuItemHtmlControl.
        /// </summary>
        public RadMenuItemHtmlControl()
        {
            InitializeMenuItemLocator();
        }

        /// <summary>
        /// Constructs a new instance of RadMenuItemHtmlControl.
        /// </summary>
        /// <param name="element">The element in the browser it represents.</param>
        public RadMenuItemHtmlControl(Element element) : base(element)
        {
            InitializeMenuItemLocator();
        }

        /// <summary>
        /// Gets the client side locator expression against the browser’s Document Object Model (DOM).
        /// </summary>
        public override string ClientSideLocator
        {
            get {
                // Goes through the menu's client object to reach this item's client object,
                // picking the DOM element by tag name and its document-wide tag index, for example
                // "$find('Menu1')._extractItemFromDomElement(document.getElementsByTagName('li')[7])".
                return string.Format("$find('{0}')._extractItemFromDomElement(document.getElementsByTagName('{1}')[{2}])", menuId, TagName, this.BaseElement.TagNameIndex); }
        }

        /// <summary>
        /// Gets the control Find expression.
        /// </summary>
        public override FindParam Locator
        {
            get {
                return slocator;
            }
        }

        #region Attributes
        /// <summary>
        /// Indicates whether the item is enabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                // Each property runs a script on the item's client object through
                // ClientSideLocator, so each read is a call into the browser.
                return this.CallMethod<bool>("get_enabled()");
            }
            set
            {
                this.CallMethod<bool>(string.Format("set_enabled({0})", value ? "true" : "false"));
            }
        }

        /// <summary>
        /// Gets or sets the text of this item.
        /// </summary>
        public string Text
        {
            get
            {
                return this.CallMethod<string>("get_text()");
            }
            set
            {
                this.CallMethod<string>(string.Format("set_text('{0}')", (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'")));
            }
        }

        /// <summary>
        /// Gets or sets the value of this item.
        /// </summary>
        public string ItemValue
        {
            get
            {
                return this.CallMethod<string>("get_value()");
            }
            set
            {
                this.CallMethod<string>(string.Format("set_value('{0}')", (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'")));
            }
        }

        /// <summary>
        /// Gets the item index, intended for internal use mainly by the RadMenu component.
        /// </summary>
        public int Index
        {
            get
            {
                return this.CallMethod<int>("get_index()");
            }
        }

        /// <summary>
        /// Gets the item level, intended for internal use mainly by the RadMenu component.
        /// </summary>
        public int Level
        {
            get
            {
                return this.CallMethod<int>("get_level()");
            }
        }

        /// <summary>
        /// Gets a value indicating whether the item is in the focused state.
        /// </summary>
        public bool Focused
        {
            get
            {
                return this.CallMethod<bool>("get_focused()");
            }

            set
            {
                this.CallMethod<bool>(string.Format("set_focused({0})", value ? "true" : "false"));
            }
        }

        /// <summary>
        /// Indicates whether the RadMenu is opened.
        /// </summary>
        public bool Opened
        {
            get
            {
                RadMenuItemHtmlControl opened = this.Parent<RadMenuHtmlControl>().OpenedItem;
                // Items are matched by level and index, because the opened item returned by the
                // menu is a separate control instance from this one.
                return opened == null ? false : opened.Level == this.Level && opened.Index == this.Index;
            }
        }

        /// <summary>
        /// Indicates whether the RadMenu item is visible.
        /// </summary>
        public bool Visible
        {
            get
            {
                // Root items report their own visibility; a child item counts as visible only when
                // its parent item is open.
                if (Level == 0)
                {
                    return this.CallMethod<bool>("get_visible()");
                }
                else
                {
                    return this.Parent<RadMenuItemHtmlControl>().Opened;
                }
            }
        }

        /// <summary>
        /// Indicates whether the RadMenu item has children. Same as RadMenuItem.Items.Count > 0
        /// </summary>
        public bool HasChildren
        {
            get
            {
                // Each read of Items runs a new search under this item.
                return Items.Count == 0 ? false : true;
            }
        }

        /// <summary>
        /// Gets the child items for this item
        /// </summary>
        public IList<RadMenuItemHtmlControl> Items
        {
            get
            {
                // The search also finds this item itself as the first match, and RemoveAt drops
                // it. Because the search is not limited to direct children, nested items further
                // down are included too.
                List<RadMenuItemHtmlControl> items = new List<RadMenuItemHtmlControl>(this.Find.AllControls<RadMenuItemHtmlControl>());
                items.RemoveAt(0);
                return items;
            }
        }
        #endregion

        /// <summary>
        /// When overridden in derived controls, it will be called after the control is recognized to initialize the control
        /// with the passed in element.
        /// </summary>
        /// <param name="e"></param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // Make sure its a valid control
            if (ValidateControl())
            {
                // Links the item to its owning menu's client ID, which the client-side locator
                // needs, so an item not recognised as valid has no menu ID.
                this.menuId = this.Parent<RadMenuHtmlControl>().ClientId;
            }
        }

        /// <summary>
        /// Finds menu item by its text.
        /// </summary>
        /// <param name="itemText">Item text.</param>
        /// <returns>Recognized item.</returns>
        public RadMenuItemHtmlControl FindItemByText(string itemText)
        {
            return this.FindItem(delegate(RadMenuItemHtmlControl item)
            {
                return item.Text == itemText;
            });
        }

        /// <summary>
        /// Finds menu item by its value.
        /// </summary>
        /// <param name="itemValue">Item value.</param>
        /// <returns>Recognized item.</returns>
        public RadMenuItemHtmlControl FindItemByValue(string itemValue)
        {
            return this.FindItem(delegate(RadMenuItemHtmlControl item)
            {
                return item.ItemValue == itemValue;
            });
        }

        /// <summary>
        /// Finds menu item by predicate.
        /// <param name="predicate">Predicate to be used in the search.</param>
        /// </summary>
        public RadMenuItemHtmlControl FindItem(Predicate<RadMenuItemHtmlControl> predicate)
        {
            // The menu items are prepared first so that the custom search has every item to test
            // the predicate against.
            this.Parent<RadMenuHtmlControl>().InitializeItems();
            // The search covers this item's subtree, and ByCustom returns the first item that
            // matches the predicate.
            return this.Find.ByCustom<RadMenuItemHtmlControl>(predicate);
        }

        #region Control's methods

        /// <summary>
        /// Opens a RadMenu (or RadContextMenu) item, showing its child items.
        /// </summary>
        public void Open()
        {
            base.CallMethod("open()");
        }

        /// <summary>
        /// Closes a RadMenu (or RadContextMenu) item, causing the child items to be hidden (if any).
        /// </summary>
        public void Close()
        {
            base.CallMethod("close()");
        }

        /// <summary>
        /// Shows a RadMenu (or RadContextMenu) item.
        /// </summary>
        public void Show()
        {
            base.CallMethod("show()");
        }

        /// <summary>
        /// Hides a RadMenu (or RadContextMenu) item.
        /// </summary>
        public void Hide()
        {
            base.CallMethod("hide()");
        }

        /// <summary>
        /// Clicks item.
        /// </summary>
        public override void Click()
        {
            // Clicks through the client object instead of a real mouse click on the element.
            base.CallMethod("click()");
        }

        /// <summary>
        /// Selects a RadMenu (or RadContextMenu) item.
        /// </summary>
        public void Focus()
        {
            base.CallMethod("focus()");
        }

        /// <summary>
        /// Moves the item selection one item up in the item tree.
        /// </summary>
        public void FocusPreviousItem()
        {
            base.CallMethod("focusPreviousItem()");
        }

        /// <summary>
        /// Moves the item selection one item down in the item tree.
        /// </summary>
        public void FocusNextItem()
        {
            base.CallMethod("focusNextItem()");
        }

        /// <summary>
        /// Selects the first child of the item.
        /// </summary>
        public void FocusFirstChild()
        {
            base.CallMethod("focusFirstChild()");
        }

        /// <summary>
        /// Selects the last child of the item.
        /// </summary>
        public void FocusLastChild()
        {
            base.CallMethod("focusLastChild()");
        }
        #endregion

        private void InitializeMenuItemLocator()
        {
            // Recognises an li whose class contains "rmItem".
            this.slocator = new FindParam(new string[] { string.Format("class=~{0}", "rmItem") });
            this.slocator.TagName = "li";

            // The link (a) can be recognized as an Anchor or HtmlControl
            FindParam find = new FindParam(new string[] { "class=~rmLink" });
            find.TagName = "a";

            // Then we need to add the constraint
            this.slocator.Constraints = new FindParamConstraint[] { new FindParamConstraint(ConstraintCondition.Child, find) };
        }
    }
    #endregion
}
