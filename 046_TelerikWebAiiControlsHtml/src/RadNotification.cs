namespace Telerik.WebAii.Controls.Html
{
  using System;
  using System.Globalization;
  using System.Web;
  using System.Web.UI.WebControls;
  using ArtOfTest.WebAii;
  using ArtOfTest.WebAii.Controls.HtmlControls;
  using ArtOfTest.Common;
  using ArtOfTest.WebAii.Exceptions;
  using ArtOfTest.WebAii.Core;
  using ArtOfTest.WebAii.ObjectModel;

  /// <summary>
  /// This represents the entire RadNotification control div.
  /// </summary>
  public class RadNotification : HtmlContainerControl
  {
    #region Fields

    private HtmlFindExpression notificationLocator;
    private string notificationID;
    #endregion

    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    public RadNotification()
    {
      this.InitializeNotificationLocator();
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="element">Element</param>
    public RadNotification(Element element)
      : base(element)
    {
      this.InitializeNotificationLocator();
    }

    #endregion Constructors

    #region PROPERTIES

    /// <summary>
    /// Returns the UI Element Request Locator
    /// </summary>
    public override IFindExpression LocatorExpression
    {
      get
      {
        return this.notificationLocator;
      }
    }

    /// <summary>
    /// ClientSideLocator
    /// </summary>
    public override string ClientSideLocator
    {
      get
      {
        return string.Format(CultureInfo.CurrentCulture, @"$find('{0}')", this.ClientId);
      }
    }
 
    /// <summary>
    /// Gets a client ID.
    /// </summary>
    /// <value>The client ID.</value>
    public string ClientId
    {
      get
      {        
        return notificationID;
      }
    }

    /// <summary>
    /// Enables or disables the RadNotification. Parameter: bool
    /// </summary>
    public bool Enabled
    {
      get
      {
        return CallMethod<bool>(@"get_enabled()");
      }
      set
      {
        // C# prints booleans as "True"/"False". Lowercasing gives the JavaScript literals
        // true/false.
        var enbl = String.Format(@"set_enabled({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
        CallMethod<string>(enbl);
      }
    }

    /// <summary>
    /// Sets/gets whether the pin icon is visible and user has the ability to show/hide the control. Parameter: bool
    /// </summary>
    public bool Pinned
    {
      get
      {
        return CallMethod<bool>(@"get_pinned()");
      }
      set
      {
        var nval = String.Format(@"set_pinned({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
        CallMethod<string>(nval);
      }
    }

    /// <summary>
    /// Gets/sets whether the notification will stay on screen while mouse is on top of its content element. Parameter: bool
    /// </summary>
    public bool KeepOnMouseOver
    {
      get
      {
        return CallMethod<bool>(@"get_keepOnMouseOver()");
      }
      set
      {
        var nval = string.Format(@"set_keepOnMouseOver({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
        CallMethod<string>(nval);
      }
    }

    /// <summary>
    /// Sets/gets whether title bar is visible when RadNotification is shown. Parameter: bool
    /// </summary>
    public bool VisibleTitlebar
    {
      get
      {
        return CallMethod<bool>(@"get_visibleTitlebar()");
      }
      set
      {
        var nval = string.Format(@"set_visibleTitlebar({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
        CallMethod<string>(nval);
      }
    }

    /// <summary>
    /// Returns a bool indicating whether the RadNotification is shown.
    /// </summary>
    public bool Visible()
    {
      return CallMethod<bool>(@"isVisible()");
    }

    /// <summary>
    /// Shows the RadNotification with an animation defined at Animation property.
    /// </summary>
    public void Show()
    {
      CallMethod(@"show()");
    }

    /// <summary>
    /// Hides the RadNotification with an animation defined at Animation property.
    /// </summary>
    public void Hide()
    {
      CallMethod(@"hide()");
    }

    /// <summary>
    /// Moves the RadNotification to the specified position. Parameters: int x, int y.
    /// </summary>
    public void Move(int x, int y)
    {
      string moveto = String.Format(@"moveTo({0}, {1})", x, y);
      CallMethod<string>(moveto);
    }

    /// <summary>
    /// Gets/sets the X position of the RadNotification on the screen. Parameter: int
    /// </summary>
    public int Left
    {
      get
      {
        // Bounds come back as a string and are parsed as a Unit. A value such as "120" or "120px"
        // gives 120.
        return (int)Unit.Parse(OwnerBrowser.Actions.InvokeScript(string.Format(@"$telerik.getBounds($find('{0}').get_popupElement()).x", ClientId))).Value;
      }
      set
      {
        int newLeft = value;
        // Reads Top first so the vertical position is kept. The move costs two script calls.
        string moveto = string.Format(@"moveTo({0},{1})", newLeft, this.Top);
        CallMethod<string>(moveto);
      }
    }

    /// <summary>
    /// Gets/sets the Y position of the RadNotification on the screen. Parameter: int
    /// </summary>
    public int Top
    {
      get
      {
        return (int)Unit.Parse(OwnerBrowser.Actions.InvokeScript(string.Format(@"$telerik.getBounds($find('{0}').get_popupElement()).y", ClientId))).Value;
      }
      set
      {
        int newTop = value;
        // Reads Left first so the horizontal position is kept.
        string moveto = string.Format(@"moveTo({0},{1})", this.Left, newTop);
        CallMethod<string>(moveto);
      }
    }

    /// <summary>
    /// Gets/sets width of RadNotification element. Parameter: int 
    /// </summary>
    public int Width
    {
      get
      {
        return (int)Unit.Parse(this.CallMethod<string>(@"get_width()")).Value;
      }
      set
      {
        // The size is passed as a quoted string, for example set_width('300').
        var wdth = String.Format(@"set_width('{0}')", value);
        this.CallMethod<string>(wdth);
      }
    }

    /// <summary>
    /// Gets/sets height of RadNotification element. Parameter: int 
    /// </summary>
    public int Height
    {
      get
      {
        return (int)Unit.Parse(this.CallMethod<string>(@"get_height()")).Value;
      }
      set
      {
        var hght = String.Format(@"set_height('{0}')", value);
        CallMethod<string>(hght);
      }
    }

    /// <summary>
    /// Gets/sets the horizontal offset in pixels of RadNotification element. Parameter: int
    /// </summary>
    public int OffsetX
    {
      get
      {
        return (int)Unit.Parse(this.CallMethod<string>(@"get_offsetX()")).Value;
      }
      set
      {
        string setX = String.Format(@"set_offsetX({0})", value);
        CallMethod<string>(setX);
      }
    }

    /// <summary>
    /// Gets/sets the vertical offset in pixels of RadNotification element. Parameter: int
    /// </summary>
    public int OffsetY
    {
      get
      {
        return (int)Unit.Parse(this.CallMethod<string>(@"get_offsetY()")).Value;
      }
      set
      {
        var offsty = String.Format(@"set_offsetY({0})", value);
        CallMethod<string>(offsty);
      }
    }

    /// <summary>
    /// Gets/sets opacity of RadNotification element. Parameter: int 
    /// </summary>
    public int Opacity
    {
      get
      {
        // Parsed through Unit, so a fractional opacity string is truncated to an int.
        return (int)Unit.Parse(this.CallMethod<string>(@"get_opacity()")).Value;
      }
      set
      {
        var opcty = String.Format(@"set_opacity('{0}')", value);
        CallMethod<string>(opcty);
      }
    }

    /// <summary>
    /// Gets/sets the time in milliseconds for the fade animation when updating RadNotification element.
    /// </summary>
    public int AnimationDuration
    {
      get
      {
        return (int)Unit.Parse(this.CallMethod<string>(@"get_animationDuration()")).Value;
      }
      set
      {
        var aniDur = String.Format(@"set_animationDuration('{0}')", value);
        CallMethod<string>(aniDur);
      }
    }

    /// <summary>
    /// Gets/sets milliseconds to wait before automatically closing the RadNotification. Default value is 6000.
    /// </summary>
    public int AutoCloseDelay
    {
      get
      {
        return (int)Unit.Parse(this.CallMethod<string>(@"get_autoCloseDelay()")).Value;
      }
      set
      {
        var acDel = String.Format(@"set_autoCloseDelay('{0}')", value);
        CallMethod<string>(acDel);
      }
    }

    /// <summary>
    /// Gets whether the RadNotification has focus.
    /// </summary>
    public bool Focused
    {
      get
      {
        string script = string.Format(@"document.activeElement.id;");
        // Compares the page's focused element id with the element ID, not with ClientId.
        return (OwnerBrowser.Actions.InvokeScript(script) == this.ID);
      }
    }

    /// <summary>
    /// Gets/sets the text of RadNotification. Parameter: string 
    /// </summary>
    public string Text
    {
      get
      {
        return CallMethod<string>(@"get_text()");
      }
      set
      {
        // The text is placed inside single quotes, so it is JavaScript-encoded to keep quotes and
        // backslashes from breaking the script. A null value throws.
        var script = String.Format(@"set_text('{0}')", HttpUtility.JavaScriptStringEncode(value.ToString()));
        this.CallMethod<string>(script);
      }
    }

    /// <summary>
    /// Gets/sets the title of RadNotification. Parameter: string 
    /// </summary>
    public string Title
    {
      get
      {
        return CallMethod<string>(@"get_title()");
      }
      set
      {
        var title = String.Format(@"set_title('{0}')", HttpUtility.JavaScriptStringEncode(value.ToString()));
        CallMethod<string>(title);
      }
    }

    /// <summary>
    /// Gets/sets whether the RadNotification should load content on every show (NotificationLoadType.Show), once per page load (NotificationLoadType.PageLoad) or initially on Show and Hide (NotificationLoadType.Once). Possible values: NotificationLoadType.Once / NotificationLoadType.PageLoad / NotificationLoadType.Show
    /// </summary>
    public NotificationLoadType LoadType
    {
      get
      {
        // The client's integer is cast straight to the enum, so the enum values must match the
        // client's numbering.
        return (NotificationLoadType)CallMethod<int>(@"get_loadContentOn()");
      }
      set
      {
        int load = 0;
        load = (int)value;

        string lType = string.Format(@"set_loadContentOn({0})", load.ToString());
        CallMethod<string>(lType);
      }
    }

    #region ENUMS 
    /// <summary>
    /// Gets/sets the position of RadNotification element. Possible values: NotificationPosition.TopLeft / NotificationPosition.TopCenter / NotificationPosition.TopRight / NotificationPosition.Center / NotificationPosition.BottomLeft / NotificationPosition.BottomCenter / NotificationPosition.BottomRight
    /// </summary>
    public NotificationPosition Position
    {
      get
      {
        return (NotificationPosition)CallMethod<int>(@"get_position()");
      }
      set
      {
        int pos = 33;
        // The enum's integer value is sent as-is, so its numbering must match the client's.
        pos = (int)value;

        string position = string.Format(@"set_position({0})", pos.ToString());
        CallMethod<string>(position);
      }
    }


    /// <summary>
    /// Gets/sets the animation type of RadNotification element.
    /// </summary>
    public NotificationAnimation Animation
    {
      get
      {
        return (NotificationAnimation)CallMethod<int>(@"get_animation()");
      }
      set
      {
        int anim = 0;
        anim = (int)value;

        string animation = string.Format(@"set_animation({0})", anim.ToString());
        CallMethod<string>(animation);
      }
    }

    /// <summary>
    ///  Gets/sets the scroller type of RadNotification element.
    /// </summary>
    public NotificationScrolling Scrolling
    {
      get
      {
        return (NotificationScrolling)CallMethod<int>(@"get_contentScrolling()");
      }
      set
      {
        int anim = 0;
        anim = (int)value;

        string animation = string.Format(@"set_contentScrolling({0})", anim.ToString());
        CallMethod<string>(animation);
      }
    }
    #endregion

    #endregion PROPERTIES

    #region METHODS

    /// <summary>
    /// Shows the contextmenu of RadNotification by simulating clicking its hidden pin icon.
    /// </summary>
    public void ShowMenu()
    {
      // Refreshes the DOM first, because the menu icon may be added after the last tree snapshot.
      this.OwnerBrowser.RefreshDomTree();
      this.OwnerBrowser.Find.ById<HtmlAnchor>(this.ID + "_rnMenuIcon").MouseClick();
    }

    /// <summary>
    /// Selects a contextmenu item by simulating clicking its link.
    /// </summary>
    public void SelectMenuItemByText(string text)
    {
      this.OwnerBrowser.RefreshDomTree();
      // Takes the first RadMenu on the page and waits for it. The click goes to the first span
      // whose content matches the text.
      var radMenuControl = this.OwnerBrowser.Find.ByAttributes<HtmlDiv>(@"class=~RadMenu RadMenu");
      radMenuControl.Wait.ForExists();
      radMenuControl.Find.ByContent<HtmlSpan>(text).MouseClick();
    }

    /// <summary>
    /// ControlAssert returns the RadControlAssert object.
    /// </summary>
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

      string elementId = this.ID;
      // The element id carries a "_popup" suffix. For example, "Notification1_popup" gives client
      // id "Notification1". Every occurrence of "_popup" is removed.
      this.notificationID = elementId.Replace(@"_popup", string.Empty);
    }
    #endregion METHODS

    #region Internals

    private void InitializeNotificationLocator()
    {
      // Matches any div whose class contains RadNotification.
      notificationLocator = new HtmlFindExpression(@"class=~RadNotification", @"TagName=div");
    }

    #endregion Internals
  }
}
