namespace Telerik.WebAii.Controls.Html
{
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using ArtOfTest.WebAii;
  using ArtOfTest.WebAii.Controls.HtmlControls;
  using ArtOfTest.WebAii.Exceptions;
  using ArtOfTest.Common;
  using ArtOfTest.WebAii.Core;
  using ArtOfTest.WebAii.ObjectModel;
  using ArtOfTest.WebAii.Win32.Dialogs;

  /// <summary>
  /// RadMenu.
  /// </summary>
  public class RadMenu : HtmlDiv
  {
    #region FIELDS
    private HtmlFindExpression expressionList;
    private IList<HtmlDiv> popupDivs;
    private HtmlSpan toggleButton;
    private string clientId;

    private IList<RadMenuItem> allItems;
    private IList<RadMenuItem> rootItems;
    private IList<RadLightMenuItem> allItemsLight;
    private IList<RadLightMenuItem> rootItemsLight;
    private IList<BaseMenuItem> allItemsMobile;
    private IList<BaseMenuItem> rootItemsMobile;
    private IList<BaseMenuItem> allItemsBase;
    private IList<BaseMenuItem> rootItemsBase;
    #endregion

    #region CONSTRUCTORS

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="element">Element</param>
    public RadMenu(Element element) : base(element)
    {
      InitializeMenuLocator();
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public RadMenu()
    {
      InitializeMenuLocator();
    }

    #endregion

    #region PROPERTIES

    /// <summary>
    /// ClientSideLocator
    /// </summary>
    public override string ClientSideLocator
    {
      get
      {
        // Builds the script expression that looks up the client object by ClientId, so every
        // CallMethod depends on AssignElement having set clientId.
        return string.Format(CultureInfo.CurrentCulture, @"$find('{0}')", ClientId);
      }
    }

    /// <summary>
    /// Returns the UI Lement Request Locator
    /// </summary>
    public override IFindExpression LocatorExpression
    {
      get
      {
        return this.expressionList;
      }
    }

    /// <summary>
    /// Gets the client ID.
    /// </summary>
    /// <value>The client ID.</value>
    public string ClientId
    {
      get
      {
        return clientId;
      }
    }

    /// <summary>
    /// Gets the popup div for the opened menu list.
    /// </summary>
    /// <value>The popup div.</value>
    public HtmlDiv PopupDiv
    {
      get
      {
        IList<HtmlDiv> temp = this.popupDivs;
        // Returns the first popup div, in document order, whose style attribute doesn't set
        // display:none. Returns null when every one does or the list is empty.
        for (int i = 0; i < temp.Count; i++)
        {
          var item = temp[i];
          if (item.Styles.Get("DISPLAY") != "none")
          {
            return item;
          }
        }

        return null;
      }
    }

    /// <summary>
    /// Gets a value indicating whether the root popup div is currently visible.
    /// </summary>
    /// <value><c>true</c> if popup visible; otherwise, <c>false</c>.</value>
    public bool PopupVisible
    {
      get
      {
        // Reads the inline display of the root popup element. Any value other than "none",
        // including an empty one, counts as visible.
        return CallMethod<string>(string.Format(@"_getPopUpElement().style.display")) != "none";
      }
    }

    /// <summary>
    /// Determines whether the Menu is oriented vertically or horizontally.
    /// </summary>
    public MenuOrientationType OrientationType
    {
      get
      {
        // Only 0 and 1 are mapped. Any other flow value falls back to Horizontal.
        int flow = CallMethod<int>(@"_flow");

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
    /// Gets the openedItem.
    /// </summary>
    /// <value>The openedItem.</value>
    public RadMenuItem OpenedItem
    {
      get
      {
        RadMenuItem returnItem = null;

        // The default argument makes this return null when there is no opened item. The item is
        // then looked up again by its text, so duplicate texts resolve to the first match.
        string openedItemText = CallMethod<string>(@"get_openedItem().get_text()", default(string));

        if (openedItemText != null)
        {
          returnItem = this.FindItemByText(openedItemText);
        }

        return returnItem;
      }
    }

    /// <summary>
    /// Gets the focusedItem.
    /// </summary>
    /// <value>The focusedItem.</value>
    public RadMenuItem FocusedItem
    {
      get
      {
        RadMenuItem returnItem = null;

        // Same null default and text lookup as OpenedItem. Duplicate texts resolve to the first
        // matching item.
        string focusedItemText = CallMethod<string>(@"get_focusedItem().get_text()", default(string));

        if (focusedItemText != null)
        {
          returnItem = this.FindItemByText(focusedItemText);
        }

        return returnItem;
      }
    }

    /// <summary>
    /// Gets if the menu is enabled.
    /// </summary>
    /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
    public bool Enabled
    {
      get
      {
        return CallMethod<bool>(@"get_enabled()");
      }
    }

    /// <summary>
    /// Gets if the menu opens its items on click.
    /// </summary>
    /// <value><c>true</c> if the menu opens on click; otherwise, <c>false</c>.</value>
    public bool ClickToOpen
    {
      get
      {
        return CallMethod<bool>(@"get_clickToOpen()");
      }
    }

    /// <summary>
    /// Gets or sets the clicked state of the menu.
    /// </summary>
    /// <value><c>true</c> if the menu is clicked; otherwise, <c>false</c>.</value>
    public bool Clicked
    {
      get
      {
        return CallMethod<bool>(@"get_clicked()");
      }
      set
      {
        CallMethod<bool>(string.Format("set_clicked({0})", value ? "true" : "false"));
      }
    }

    /// <summary>
    /// Gets an indicator whether root items should expand or scroll when there is not enough space to display them.
    /// </summary>
    public bool EnableRootItemScroll
    {
      get
      {
        return CallMethod<bool>(@"_enableRootItemScroll");
      }
    }

    /// <summary>
    /// Gets whether the control is a GridFilteringMenu - used by Grid Page Object Model
    /// </summary>
    public bool IsGridFilteringMenu
    {
      get
      {
        // Relies on clientId being set. Grid filtering menus get their id from the rfltMenu div in
        // AssignElement.
        return this.clientId.Contains("rfltMenu");
      }
    }

    /// <summary>
    /// Gets the current render mode of the RadMenu.
    /// </summary>
    public RenderMode RenderMode
    {
      get
      {
        // A failing script call is reported as Classic, because menus whose client object has no
        // _renderMode raise ExecuteCommandException. Any other exception is rethrown.
        try
        {
          int currentMode = CallMethod<int>(@"_renderMode");
          RenderMode searchedMode = RenderMode.Classic;
          switch (currentMode)
          {
            case 1: return RenderMode.Classic;
            case 2: return RenderMode.Lightweight;
            case 3: return RenderMode.Native;
            case 4: return RenderMode.Mobile;
            // Unknown mode numbers are treated as Classic.
            default: return searchedMode;
          }
        }
        catch (Exception ex)
        {
          if (ex.GetType().Equals(typeof(ExecuteCommandException)))
          {
            return RenderMode.Classic;
          }

          throw ex;
        }
      }
    }

    #region ALL AND ROOT RADMENUITEMS
    /// <summary>
    /// Return full menu item list (includes lightitems)
    /// <para>Works for all RenderModes</para>
    /// </summary>
    public IList<RadMenuItem> AllItems
    {
      get
      {
        if (this.allItems == null)
        {
          // Calls get_allItems() on the client first so that all items exist before the DOM is
          // searched.
          InitializeItems();
          
          // In Mobile mode the items live in the popup div rather than under the menu element, so
          // PopupDiv must be non-null here.
          if (RenderMode == RenderMode.Mobile)
          {
            this.allItems = new List<RadMenuItem>(this.PopupDiv.Find.AllControls<RadMenuItem>());

            for (int i = 0; i < this.allItems.Count; i++)
            {
              // Items with the rmParentItem class are dropped. Stepping i back after a removal
              // keeps the shifted next item from being skipped.
              if (allItems[i].CssClass.Contains("rmParentItem"))
              {
                this.allItems.Remove(this.allItems[i]);
                i--;
              }
            }
          }
          else
          {
            this.allItems = new List<RadMenuItem>(this.Find.AllControls<RadMenuItem>());
          }
        }

        // The list is cached until AssignElement clears it, so items added later on the page are
        // not seen.
        return this.allItems;
      }
    }

    /// <summary>
    /// Return root (zero level) items only
    /// <para>Works for all RenderModes</para>
    /// </summary>
    public IList<RadMenuItem> RootItems
    {
      get
      {        
        if (this.rootItems == null)
        {
          InitializeItems();

          if (RenderMode == RenderMode.Mobile)
          {
            // In Mobile mode, root items are the ones whose parent list carries the rmRootGroup
            // class.
            this.rootItems = new List<RadMenuItem>(this.PopupDiv.Find.AllByCustom<RadMenuItem>(item => item.Parent<HtmlUnorderedList>().CssClass.Contains("rmRootGroup")));
          }
          else
          {
            this.rootItems = FindItemsByLevel(0);
          }
        }

        return this.rootItems;
      }
    }

    /// <summary>
    /// Return full menu item list
    /// <para>Works just for Classic RenderModes</para>
    /// </summary>
    [Obsolete("Use AllItems instead")]
    public IList<BaseMenuItem> AllBaseItems
    {
      get
      {
        if (this.allItemsBase == null)
        {
          InitializeItems();
          this.allItemsBase = new List<BaseMenuItem>(this.Find.AllControls<BaseMenuItem>());
        }

        return this.allItemsBase;
      }
    }

    /// <summary>
    /// Return root (zero level) BaseItems only
    /// <para>Works just for Classic RenderModes</para>
    /// </summary>
    [Obsolete("Use RootItems instead")]
    public IList<BaseMenuItem> RootBaseItems
    {
      get
      {
        if (this.rootItemsBase == null)
        {

          // Unlike the other getters, this one does not call InitializeItems first.
          this.rootItemsBase = new List<BaseMenuItem>(this.Find.AllByCustom<BaseMenuItem>(item => item.Level == 0));
        }

        return this.rootItemsBase;
      }
    }

    /// <summary>
    /// Return full menu item list
    /// <para>Works just for Ligthweight RenderModes</para>
    /// </summary>
    [Obsolete("Use AllItems instead")]
    public IList<RadLightMenuItem> AllLightItems
    {
      get
      {
        // Outside Lightweight mode this returns null, or a list cached earlier.
        if (this.RenderMode == RenderMode.Lightweight)
        {
          if (this.allItemsLight == null)
          {
            InitializeItems();
            this.allItemsLight = new List<RadLightMenuItem>(this.Find.AllControls<RadLightMenuItem>());
          }
        }

        return this.allItemsLight;

      }
    }

    /// <summary>
    /// Return root (zero level) LightItems only
    /// <para>Works just for Ligthweight RenderModes</para>
    /// </summary>
    [Obsolete("Use RootItems instead")]
    public IList<RadLightMenuItem> RootLightItems
    {
      get
      {
        if (this.RenderMode == RenderMode.Lightweight)
        {
          if (this.rootItemsLight == null)
          {
            InitializeItems();

            this.rootItemsLight = new List<RadLightMenuItem>(this.Find.AllByCustom<RadLightMenuItem>(item => item.Level == 0));
          }
        }

        return this.rootItemsLight;
      }
    }

    /// <summary>
    /// Return full menu item list
    /// <para>Works just for Mobile RenderModes</para>
    /// </summary>
    [Obsolete("Use AllItems instead")]
    public IList<BaseMenuItem> AllMobileItems
    {
      get
      {
          if (this.allItemsMobile == null)
          {
            InitializeItems();
            this.allItemsMobile = new List<BaseMenuItem>(this.PopupDiv.Find.AllControls<BaseMenuItem>());

            for (int i = 0; i < this.allItemsMobile.Count; i++)
            {
              if (allItemsMobile[i].CssClass.Contains("rmParentItem"))
              {
                this.allItemsMobile.Remove(this.allItemsMobile[i]);
                i--;
              }
            }
          }

        return this.allItemsMobile;
      }
    }

    /// <summary>
    /// Return root (zero level) MobileItems only
    /// <para>Works just for Mobile RenderModes</para>
    /// </summary>
    [Obsolete("Use RootItems instead")]
    public IList<BaseMenuItem> RootMobileItems
    {
      get
      {
        if (this.rootItemsMobile == null)
        {
          this.rootItemsMobile = new List<BaseMenuItem>(this.PopupDiv.Find.AllByCustom<BaseMenuItem>(item => item.Level == 0));
        }

        return this.rootItemsMobile;
      }
    }
    #endregion

    #region FIND ITEMS

    /// <summary>
    /// Returns radmenu item which text match the itemText param
    /// </summary>
    public RadMenuItem FindItemByText(string itemText)
    {
      InitializeItems();
      // Matches on exact, case-sensitive text and returns the first hit.
      return FindItem(item => item.Text == itemText);
    }

    /// <summary>
    /// Returns radmenu item which value match the itemValue param
    /// </summary>
    public RadMenuItem FindItemByValue(string itemValue)
    {
      InitializeItems();
      return FindItem(item => item.ItemValue == itemValue);
    }

    /// <summary>
    /// Retuns radmenu item matching the predicate
    /// <para>For Telerik only</para>
    /// </summary>
    public RadMenuItem FindItem(Predicate<RadMenuItem> predicate)
    {
      InitializeItems();

      // Searches only under the menu element, so items placed in detached popups are not found
      // here.
      return this.Find.ByCustom<RadMenuItem>(predicate);
    }

    /// <summary>
    /// Returns radmenu item which level match the level param
    /// </summary>
    public IList<RadMenuItem> FindItemsByLevel(int level)
    {
      InitializeItems();
      return FindItems(item => item.Level == level);
    }

    /// <summary>
    /// Returns List of radmenu items which match the predicate
    /// <para>For Telerik only</para>
    /// </summary>
    public IList<RadMenuItem> FindItems(Predicate<RadMenuItem> predicate)
    {
      InitializeItems();
      return new List<RadMenuItem>(this.Find.AllByCustom<RadMenuItem>(predicate));
    }

    #endregion
    #endregion
    
    #region METHODS
    /// <summary>
    /// Makes the control active and sets focus on it.
    /// </summary>
    public void Enable()
    {
      CallMethod("enable()");
    }

    /// <summary>
    /// Makes the control inactive and removes focus from it.
    /// </summary>
    public void Disable()
    {
      CallMethod("disable()");
    }

    /// <summary>
    /// Closes all opened menus; returns the control to its initial state:
    /// </summary>
    public void Close()
    {
      CallMethod("close()");
    }

    /// <summary>
    /// Sets focus on the menu.
    /// </summary>
    public override void Focus()
    {
      CallMethod("focus()");
    }

    /// <summary>
    /// Allows events to be fired.
    /// </summary>
    public void EnableEvents()
    {
      CallMethod("enableEvents()");
    }

    /// <summary>
    /// Disables events to be fired.
    /// </summary>
    public void DisableEvents()
    {
      CallMethod("disableEvents()");
    }

    /// <summary>
    /// ControlAssert
    /// </summary>
    /// <returns>RadControlAssert</returns>
    public RadControlAssert ControlAssert()
    {
      return new RadControlAssert(this);
    }

    /// <summary>
    /// Assigns an Element to this control.
    /// </summary>
    public override void AssignElement(ArtOfTest.WebAii.ObjectModel.Element e)
    {
      base.AssignElement(e);

      // The cached item lists are reset only when the new element validates as a menu.
      if (this.ValidateControl())
      {
        this.allItems = null;
        this.rootItems = null;

        try
        {
          // Popup and toggle lookups are optional. A failure leaves the previous values, and
          // ShowPopup/HidePopup then need toggleButton set.
          this.popupDivs = new List<HtmlDiv>(this.Parent<HtmlForm>().Find.AllByAttributes<HtmlDiv>(@"class=~RadMenuPopup RadMenuPopup"));
          this.toggleButton =
                  this.Parent<HtmlForm>().Find.ByAttributes(@"class=~rmRootToggle").
                          As<HtmlSpan>();
        }
        catch (Exception)
        { }

        string id = e.IdAttributeValue;
        // Without an id, the client id is resolved from a grid filtering menu or a tree view
        // context menu. If neither matches, clientId keeps its earlier value.
        if (string.IsNullOrEmpty(id))
        {

          // RadFilteringMenu - Grid Support
          HtmlDiv gridFilterMenus = GetHtmlFormFromContextMenuDiv(BaseElement).Find.ByAttributes<HtmlDiv>(@"id=~rfltMenu");
          if (gridFilterMenus != null)
          {
            this.clientId = gridFilterMenus.ID;
            return;
          }

          string treeViewId;
          if (
            this.HasTreeViewParent(BaseElement, "_MainContextMenu", out treeViewId) ||
            this.HasTreeViewParent(BaseElement, "RadTreeViewContextMenu", out treeViewId))
          {
            this.clientId = treeViewId;
            return;
          }
        }
        else
        {
          // Detached popups carry a "_detached" suffix. For example, "Menu1_detached" becomes
          // client id "Menu1".
          var pos = id.IndexOf("_detached", StringComparison.Ordinal);
          this.clientId = pos == -1 ? id : id.Substring(0, pos);
        }
      }
    }

    /// <summary>
    /// Initializes all items of the menu.
    /// </summary>
    public void InitializeItems()
    {
      CallMethod("get_allItems()");
    }

    private static HtmlForm GetHtmlFormFromContextMenuDiv(Element contextMenuDiv)
    {
      // No clientId found so far
      // Menus opened over components like TreeView which is a sibling of the context menu HtmlForm as HtmlDiv-s
      // Retrieve the TreeView HtmlForm
      return contextMenuDiv.Parent.Children[1].As<HtmlForm>();
    }

    private bool HasTreeViewParent(Element menuItemsDivElement, string treeViewId, out string contextMenuId)
    {
      // RadTreeView support
      var fullTreeControl = GetHtmlFormFromContextMenuDiv(menuItemsDivElement).Find.ByAttributes<HtmlDiv>(@"id=~" + treeViewId);
      // The match counts only when its parent div has a class starting with "RadTreeView
      // RadTreeView".
      if (fullTreeControl != null &&
          fullTreeControl.Parent<HtmlDiv>().CssClass.StartsWith("RadTreeView RadTreeView", StringComparison.Ordinal))
      {

        contextMenuId = fullTreeControl.ID;
        return true;
      }

      contextMenuId = null;
      return false;
    }

    /// <summary>
    /// Shows the popup div containing all menu items for the root opened popup menu.
    /// </summary>
    public void ShowPopup()
    {
      // Clicking the toggle flips the popup state, so it is clicked only when the state differs
      // from the one wanted.
      if (!PopupVisible)
      {
        this.toggleButton.Click();
      }
    }

    /// <summary>
    /// Hides the popup div containing all menu items for the root opened popup menu.
    /// </summary>
    public void HidePopup()
    {
      if (PopupVisible)
      {
        this.toggleButton.Click();
      }
    }

    #endregion

    #region INTERNALS
    private void InitializeMenuLocator()
    {
      // Matches any div whose class contains "RadMenu RadMenu".
      expressionList = new HtmlFindExpression(@"class=~RadMenu RadMenu", @"TagName=div");
    }

    #endregion
  }
}
