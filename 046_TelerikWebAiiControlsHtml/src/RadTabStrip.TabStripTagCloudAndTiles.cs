using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.ObjectModel;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web.UI.WebControls;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Class wrapper for the ASP.NET AJAX RadTabStrip.
    /// </summary>
    public class RadTabStrip : HtmlDiv
    {
        private HtmlFindExpression expressionList;

        private string clientId;

        private IList<RadTab> rootTabs;

        private IList<RadTab> allTabs;
        #region Constructors
        // Constructors
        /// <summary>
        /// Creates an instance of a RadTabStrip
        /// </summary>
        /// <param name="element">The html element</param>
        public RadTabStrip(ArtOfTest.WebAii.ObjectModel.Element element)
            : base(element)
        {
            // Initializes the control's find expression
            InitializeTabStripLocator();
        }

        /// <summary>
        /// Creates an instance of a RadTabStrip
        /// </summary>
        public RadTabStrip()
        {
            // Initializes the control's find expression
            InitializeTabStripLocator();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the find expression used to locate an element in its page.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get { return expressionList; }
        }

        /// <summary>
        /// The client side locator that will return the RadTabStrip client object instance.
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                return String.Format("$find('{0}')", this.ClientId);
            }
        }

        /// <summary>
        /// The realized client id.
        /// </summary>
        public string ClientId
        {
            get { return this.clientId; }
        }

        /// <summary>
        /// Gets the render mode that is currently used by the rad tab strip.
        /// </summary>
        public RenderMode RenderMode
        {
            get
            {
                try
                {
                    // Reads the client object's _renderMode field; 1 to 4 map to Classic,
                    // Lightweight, Native and Mobile, and any other number falls through to
                    // Classic.
                    int renderMode = CallMethod<int>("_renderMode");
                    RenderMode result = RenderMode.Classic;

                    switch (renderMode)
                    {
                        case 1:
                            result = RenderMode.Classic;
                            break;
                        case 2:
                            result = RenderMode.Lightweight;
                            break;
                        case 3:
                            result = RenderMode.Native;
                            break;
                        case 4:
                            result = RenderMode.Mobile;
                            break;
                        default:
                            break;
                    }

                    return result;
                }
                catch (Exception ex)
                {
                    // Only the exact ExecuteCommandException type is treated as "no render mode on
                    // the client" and reported as Classic; a subclass of it or any other exception
                    // is rethrown.
                    if (ex.GetType().Equals(typeof(ExecuteCommandException)))
                    {
                        return RenderMode.Classic;
                    }

                    // Rethrowing with "throw ex" resets the stack trace to this line.
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Gets a collection of all root RadTab controls.
        /// </summary>
        public IList<RadTab> RootTabs
        {
            get
            {
                // The list is built once and then reused; AssignElement sets it back to null so
                // the next read rebuilds it against the new element.
                if (this.rootTabs == null)
                {
                    this.rootTabs = this.FindTabsByLevel(0);
                }

                return this.rootTabs;
            }
        }

        /// <summary>
        /// Gets a collection of all RadTab controls.
        /// </summary>
        public IList<RadTab> AllTabs
        {
            get
            {
                if (this.allTabs == null)
                {
                    // The get_allTabs() call is made before searching, so every tab is created on
                    // the client before the children are enumerated.
                    this.InitializeTabs();
                    this.allTabs = new List<RadTab>(this.Find.AllControls<RadTab>());
                }

                return this.allTabs;
            }
        }

        /// <summary>
        /// Gets a value indicating the enable state of the RadTabStrip.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return this.CallMethod<bool>("get_enabled()");
            }
        }

        /// <summary>
        /// Gets the render orientation of the RadTabStrip.
        /// </summary>
        public TabStripOrientationType OrientationType
        {
            get
            {
                // The client _orientation value 0 to 3 maps to HorizontalTop, HorizontalBottom,
                // VerticalRight and VerticalLeft; unknown values fall back to HorizontalTop.
                int orientation = CallMethod<int>("_orientation");
                TabStripOrientationType result = TabStripOrientationType.HorizontalTop;

                switch (orientation)
                {
                    case 0:
                        result = TabStripOrientationType.HorizontalTop;
                        break;
                    case 1:
                        result = TabStripOrientationType.HorizontalBottom;
                        break;
                    case 2:
                        result = TabStripOrientationType.VerticalRight;
                        break;
                    case 3:
                        result = TabStripOrientationType.VerticalLeft;
                        break;
                    default:
                        break;
                }

                return result;
            }
        }

        /// <summary>
        /// Gets the id of the associated RadMultiPage control.
        /// </summary>
        public string MultiPageId
        {
            get
            {
                return this.CallMethod<string>("get_multiPageID()");
            }
        }

        /// <summary>
        /// Gets a value indicating whether an associated multipage is found.
        /// </summary>
        public bool HasMultiPage
        {
            get
            {
                string id;
                // A multipage counts as present only when get_multiPageID() returns a non-empty
                // id.
                return IsMultiPageEnabled(out id);
            }
        }

        /// <summary>
        /// Sets or gets the visibility of page views.
        /// </summary>
        public bool MultiPageVisible
        {
            get
            {
                string id;
                if (!IsMultiPageEnabled(out id))
                {
                    // Without a linked multipage the getter reports false rather than throwing.
                    return false;
                }

                string script = string.Format("$find('{0}').get_visible()", id);
                // bool.Parse accepts "true"/"false" in any letter case, so the script result is
                // expected to be a boolean text.
                return bool.Parse(this.OwnerBrowser.Actions.InvokeScript(script));
            }

            set
            {
                string id;
                if (IsMultiPageEnabled(out id))
                {
                    // The bool is passed as a script boolean, true or false.
                    string script = string.Format("$find('{0}').set_visible({1})", id, value ? "true" : "false");
                    this.OwnerBrowser.Actions.InvokeScript(script);
                }
            }
        }

        /// <summary>
        /// Gets the count of available page views.
        /// </summary>
        public int MultiPageViewsCount
        {
            get
            {
                string id;
                if (!IsMultiPageEnabled(out id))
                {
                    // -1 marks "no multipage"; with a multipage the count is 0 or more.
                    return -1;
                }

                string script = string.Format("$find('{0}').get_pageViews().get_count()", id);
                return int.Parse(this.OwnerBrowser.Actions.InvokeScript(script));
            }
        }

        /// <summary>
        /// Sets or gets the selected index.
        /// </summary>
        public int MultiPageSelectedIndex
        {
            get
            {
                string id;
                if (!IsMultiPageEnabled(out id))
                {
                    // -1 is returned when no multipage is linked, so callers cannot tell that case
                    // from a client index of -1.
                    return -1;
                }

                string script = string.Format("$find('{0}').get_selectedIndex()", id);
                return int.Parse(this.OwnerBrowser.Actions.InvokeScript(script));
            }

            set
            {
                string id;
                if (IsMultiPageEnabled(out id))
                {
                    // The index is passed as a quoted string, for example set_selectedIndex('2').
                    string script = string.Format("$find('{0}').set_selectedIndex('{1}')", id, value);
                    this.OwnerBrowser.Actions.InvokeScript(script);
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets a an object that can be used to assert the state of the control. 
        /// For example: Assert that the control has an attribute called "preload".
        /// </summary>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        /// <summary>
        /// Finds a RadTab control with the specified text.
        /// </summary>
        /// <param name="tabText">Tab text</param>
        /// <returns>Child tab.</returns>
        public RadTab FindTabByText(string tabText)
        {
            return FindTab(tab => tab.Text == tabText);
        }

        /// <summary>
        /// Finds a RadTab control with the specified tab value.
        /// </summary>
        /// <param name="tabValue">Tab value.</param>
        /// <returns>Child tab</returns>
        public RadTab FindTabByValue(string tabValue)
        {
            return FindTab(tab => tab.TabValue == tabValue);
        }

        /// <summary>
        /// Finds child tab by custom predicate.
        /// </summary>
        /// <param name="predicate">Predicate.</param>
        /// <returns>RadTab control that matches the predicate.</returns>
        public RadTab FindTab(Predicate<RadTab> predicate)
        {
            // Tabs are initialized on the client before each search so that lazily created tabs
            // can be matched.
            this.InitializeTabs();
            return this.Find.ByCustom<RadTab>(predicate);
        }

        /// <summary>
        /// Finds all tabs that matches the predicate.
        /// </summary>
        /// <param name="predicate">Predicate.</param>
        /// <returns>Collection of RadTab controls.</returns>
        public IList<RadTab> FindTabs(Predicate<RadTab> predicate)
        {
            this.InitializeTabs();
            return new List<RadTab>(this.Find.AllByCustom(predicate));
        }

        /// <summary>
        /// Finds all RadTab controls that are at a specified level.
        /// </summary>
        /// <param name="level">Tab level.</param>
        /// <returns>Collection of RadTab controls.</returns>
        public IList<RadTab> FindTabsByLevel(int level)
        {
            // Level 0 is the root level, as RootTabs relies on.
            return this.FindTabs(tab => tab.Level == level);
        }

        /// <summary>
        /// Calls the enable method of the Tab strip.
        /// </summary>
        public void Enable()
        {
            this.CallMethod("enable()");
        }

        /// <summary>
        /// Calls the disable method of the Tab strip.
        /// </summary>
        public void Disable()
        {
            this.CallMethod("disable()");
        }

        /// <summary>
        /// Must be overridden in derived classes and sets the underlying element object.
        /// </summary>
        /// <param name="e">The html element.</param>
        public override void AssignElement(ArtOfTest.WebAii.ObjectModel.Element e)
        {
            base.AssignElement(e);

            // The cached tab lists and client id are replaced only when the element validates as
            // this control; otherwise the previous values stay.
            if (ValidateControl())
            {
                this.allTabs = null;
                this.rootTabs = null;
                // The element's id attribute becomes the client id used by $find in
                // ClientSideLocator.
                this.clientId = e.IdAttributeValue;
            }
        }

        /// <summary>
        /// This method used to initialize all RadTabStrip Tabs.
        /// </summary>
        public void InitializeTabs()
        {
            this.CallMethod("get_allTabs()");
        }

        /// <summary>
        /// Every call queries the client again; the id is not cached.
        /// </summary>
        private bool IsMultiPageEnabled(out string id)
        {
            id = this.MultiPageId;
            return !string.IsNullOrEmpty(id);
        }

        /// <summary>
        /// Matches a div whose class contains RadTabStrip.
        /// </summary>
        private void InitializeTabStripLocator()
        {
            // RadTabStrip
            this.expressionList = new HtmlFindExpression(new string[] { 
                "class=~RadTabStrip", 
                "TagName=div"});
        }
        #endregion
    }

    /// <summary>
    /// Class wrapper for the ASP.NET AJAX RadTagCloud.
    /// </summary>
    public class RadTagCloud : HtmlContainerControl
    {

        /// <summary>
        /// Stores the {get} values.
        /// </summary>
        private HtmlFindExpression tagCloudLocator;

        /// <summary>
        /// Stores the {get;set;} values.
        /// </summary>
        private RadTagCloudSorting tagCloudSort;


        #region Constructors
        //Constructors

        public RadTagCloud()
        {
            //Initialize the TagCloud locator
            InitializeTagCloudLocator();
        }


        public RadTagCloud(ArtOfTest.WebAii.ObjectModel.Element element)
            : base(element)
        {
            //Initialize the TagCloud locator
            InitializeTagCloudLocator();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the find expression that is used to identify the RadTagCloud.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get { return tagCloudLocator; }
        }

        /// <summary>
        /// Gets the client side locator that can be used to retrieve a reference to the client component.
        /// This can be used to evaluate scripts on client.
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                return String.Format("$find('{0}')", this.ID);
            }
        }


        /// <summary>
        /// Gets the clientId of the TagCloud.
        /// </summary>
        public string ClientId
        {
            get { return ID; }
        }


        /// <summary>
        /// Gets the {get}/sets the {set} enabled state of the control.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return this.CallMethod<bool>("get_enabled()");                
            }
            set
            {
                // Booleans are lowered to "true"/"false" so that the script receives a JavaScript
                // literal.
                string methodCall = String.Format("set_enabled({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                this.CallMethod<string>(methodCall);               
            }
        }


        /// <summary>
        /// Gets the {get}/sets the height of the control.
        /// </summary>
        public int Height
        {
            get
            {
                // Unit.Parse strips the CSS unit, for example "300px" becomes 300; the fraction is
                // truncated by the int cast.
                return (int)(Unit.Parse(this.CallMethod<string>("get_height()")).Value);
            }
            set
            {
                string methodCall = String.Format("set_height({0})", value);
                this.CallMethod<int>(methodCall);

            }
        }


        /// <summary>
        /// Gets the {get}/sets the width of the control.
        /// </summary>
        public int Width
        {
            get
            {
                return (int)(Unit.Parse(this.CallMethod<string>("get_width()")).Value);
            }
            set
            {
                string methodCall = String.Format("set_width({0})", value);
                this.CallMethod<int>(methodCall);
            }
        }


        /// <summary>
        /// Gets the {get}/sets the TagCloudSort 
        /// </summary>
        public RadTagCloudSorting TagCloudSort
        {
            // Holds the value read from the client in AssignElement; setting it changes only this
            // wrapper, never the page.
            get { return tagCloudSort; }
            set { tagCloudSort = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Gets a an object that can be used to assert the state of the control. 
        /// For example: Assert that the control has an attribute called "preload".
        /// </summary>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }


        /// <summary>
        /// Must be overridden in derived classes and sets the underlying element object.
        /// </summary>
        /// <param name="e"></param>
        public override void AssignElement(ArtOfTest.WebAii.ObjectModel.Element e)
        {
            base.AssignElement(e);

            // The sorting is read only when the element validates as a tag cloud.
            if (this.ValidateControl())
            {
                //Check the tagCloud Sorting
                InitializeTagCloudSort();
            }
            
        }


        private void InitializeTagCloudSort()
        {
            // Sorting codes "0" to "4" map to None, AlphabeticAsc, AlphabeticDsc, WeightedAsc and
            // WeightedDsc; any other result leaves the previous value unchanged.
            String foo = String.Format("$find(\"{0}\").get_sorting()", this.ID);

            string tagCloudSorting = OwnerBrowser.Actions.InvokeScript(foo);

            switch (tagCloudSorting)
            {
                case "0":
                    {
                        this.TagCloudSort = RadTagCloudSorting.NoneNotSorted;
                        break;
                    }
                case "1":
                    {
                        this.TagCloudSort = RadTagCloudSorting.AlphabeticAsc;
                        break;
                    }
                case "2":
                    {
                        this.TagCloudSort = RadTagCloudSorting.AlphabeticDsc;
                        break;
                    }
                case "3":
                    {
                        this.tagCloudSort = RadTagCloudSorting.WeightedAsc;
                        break;
                    }
                case "4":
                    {
                        this.tagCloudSort = RadTagCloudSorting.WeightedDsc;
                        break;
                    }
            }
        }


        private void InitializeTagCloudLocator()
        {
            //class RadTagCloud
            tagCloudLocator = new HtmlFindExpression(new string[]{
                "class=~RadTagCloud", 
                "TagName=div"});


        }

        #endregion
    }

    /// <summary>
    /// Class wrapper for the ASP.NET AJAX RadTile.
    /// </summary>
    public class RadTile : HtmlDiv
    {

        private HtmlFindExpression tileLocatior;


        #region Constructors
        //Constructors

        public RadTile()
        {
            //Initialize the Tile locator
            InitializeTileLocator();
        }


        public RadTile(ArtOfTest.WebAii.ObjectModel.Element element)
            : base(element)
        {
            //Initialize the Tile locator
            InitializeTileLocator();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the find expression used to locate this element in the page.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get { return tileLocatior; }
        }


        /// <summary>
        /// Gets the client side locator of this element.
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                return String.Format("$find('{0}')", this.ID);
            }
        }


        /// <summary>
        /// Gets the clientId of the Tile.
        /// </summary>
        public string ClientId
        {
            get { return ID; }
        }


        /// <summary>
        /// Gets the {get}/sets the {set} visible state of the control.
        /// </summary>
        public bool Visible
        {
            get
            {
                return this.CallMethod<bool>("get_visible()");
            }
            set
            {
                string methodCall = String.Format("set_visible({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                this.CallMethod<string>(methodCall);
            }
        }


        /// <summary>
        /// Gets the URL of the tile image.
        /// </summary>
        public String ImageUrl
        {
            get
            {
                return this.CallMethod<string>("get_imageUrl()");
            }
            set
            {
                // The image URL is not sent for content-template or text tiles.
                if (!this.Type.Equals(TileType.RadContentTemplateTile) && !this.Type.Equals(TileType.RadTextTile))
                {
                    // The URL is sent as given.
                    string methodCall = String.Format("set_imageUrl('{0}')", value);
                    this.CallMethod<string>(methodCall);
                }
            }
        }


        /// <summary>
        /// Gets the {get}/sets the {set} selected state of the tile.
        /// </summary>
        public bool Selected
        {
            get
            {
                return this.CallMethod<bool>("get_selected()");
            }
            set
            {
                string methodCall = String.Format("set_selected({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                this.CallMethod<bool>(methodCall);
            }
        }



        /// <summary>
        /// Gets the text of the tile.
        /// </summary>
        public String  Text
        {
            get
            {
                try
                {
                    return this.CallMethod<string>("get_text()");
                }
                catch(Exception){
                    throw new Exception("Tile doesn't have any text.");
                }
            }
            set
            {
                // Text is written only for image-and-text and text tiles; for other types the
                // setter does nothing.
                if (this.Type == TileType.RadImageAndTextTile || this.Type == TileType.RadTextTile)
                {
                    // The text is wrapped in single quotes, with backslashes and quotes escaped.
                    string methodCall = String.Format("set_text('{0}')", value.Replace("\\", "\\\\").Replace("'", "\\'"));
                    this.CallMethod<bool>(methodCall);
                }
            }
        }
        

        /// <summary>
        /// Gets the {get}/sets the {set} navigate URL of the tile.
        /// </summary>
        public String NavigateUrl
        {
            get
            {
                return this.CallMethod<string>("get_navigateUrl()");
            }
            set
            {
                string methodCall = String.Format("set_navigateUrl('{0}')", value);
                this.CallMethod<bool>(methodCall);
            }
        }


        /// <summary>
        /// Gets the {get}/sets the {set} Name of the tile.
        /// </summary>
        public String Name
        {
            get
            {
                return this.CallMethod<string>("get_name()");                
            }
            set
            {
                string methodCall = String.Format("set_name('{0}')", value.ToString().ToLower(CultureInfo.CurrentCulture));
                this.CallMethod<bool>(methodCall);
            }
        }


        /// <summary>
        /// Gets the {get}/sets the {set} target attribute of the link.
        /// </summary>
        public String Target
        {
            get
            {
                return this.CallMethod<string>("get_target()");
            }
            set
            {
                string methodCall = String.Format("set_target('{0}')", value.ToString().ToLower(CultureInfo.CurrentCulture));
                this.CallMethod<bool>(methodCall);
            }
        }


        /// <summary>
        /// Gets the {get}/sets the {set} id of the tile.
        /// </summary>
        public String Id
        {
            get
            {
                return this.CallMethod<string>("get_id()");
            }
            set
            {
                string methodCall = String.Format("set_id('{0}')", value);
                this.CallMethod<bool>(methodCall);
            }
        }


        /// <summary>
        /// Gets the {get}/sets the {set} enable selection for the tile.
        /// </summary>
        public bool EnableSelection
        {
            get
            {
                return this.CallMethod<bool>("get_enableSelection()");
            }
            set
            {
                string methodCall = String.Format("set_enableSelection({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                this.CallMethod<bool>(methodCall);
            }
        }


        /// <summary>
        /// Gets the {get}/sets the {set} whether a click performs a postback.
        /// </summary>
        public bool AutoPostBack
        {
            get
            {
                return this.CallMethod<bool>("get_autoPostBack()");
            }
            set
            {
                string methodCall = String.Format("set_autoPostBack({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                this.CallMethod<bool>(methodCall);
            }
        }
        

        /// <summary>
        /// Gets whether the the tile is initialized.
        /// </summary>
        public bool IsInitialized
        {
            get
            {
                return this.CallMethod<bool>("get_isInitialized()");
            }
        }

        
        /// <summary>
        /// Gets whether the action is still being performed
        /// </summary>
        public bool IsUpdating
        {
            get
            {
                return this.CallMethod<bool>("get_isUpdating()");
            }
        }


        /// <summary>
        /// Gets the {get}/sets the {set} showPeekTemplateOnMouseOver for the template.
        /// </summary>
        public bool ShowPeekTemplateOnMouseOver
        {
            get
            {
                return this.CallMethod<bool>("get_showPeekTemplateOnMouseOver()");
            }
            set
            {
                string methodCall = String.Format("set_showPeekTemplateOnMouseOver({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                this.CallMethod<bool>(methodCall);
            }
        }


        /// <summary>
        /// Gets the {get}/sets the {set} hidePeekTemplateOnMouseOut for the template.
        /// </summary>
        public bool HidePeekTemplateOnMouseOut
        {
            get
            {
                return this.CallMethod<bool>("get_hidePeekTemplateOnMouseOut()");
            }
            set
            {
                string methodCall = String.Format("set_hidePeekTemplateOnMouseOut({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                this.CallMethod<bool>(methodCall);
            }
        }



        /// <summary>
        /// Gets the {get}/sets the {set} peekCloseDelay, delay before the peek template closes.
        /// </summary>
        public int PeekCloseDelay
        {
            get
            {
                return this.CallMethod<int>("get_peekCloseDelay()");
            }
            set
            {
                string methodCall = String.Format("set_peekCloseDelay({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                this.CallMethod<int>(methodCall);
            }
        }


        /// <summary>
        /// Gets the {get}/sets the {set} peekShowInterval for the peek template.
        /// </summary>
        public int PeekShowInterval
        {
            get
            {
                return this.CallMethod<int>("get_peekShowInterval()");
            }
            set
            {
                string methodCall = String.Format("set_peekShowInterval({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                this.CallMethod<int>(methodCall);
            }
        }


        /// <summary>
        /// Explicitly invokes PeekTemplate display of a tile, in case the PeekTemplate is set.
        /// </summary>
        public void ShowPeekTemplate()
        {
            this.CallMethod<string>("showPeekTemplate()");
        }


        /// <summary>
        /// Explicitly invokes PeekTemplate hiding of a Tile, in case the PeekTemplate is set.
        /// </summary>
        public void HidePeekTemplate()
        {
            this.CallMethod<string>("hidePeekTemplate()");
        }


        /// <summary>
        /// Get/Set animation type of the peek template
        /// </summary>
        public PeekTemplateAnimation PeekTemplateAnimationType
        {
            get 
            {
                try
                {
                    // Animation codes are 0 None, 1 Resize, 2 Fade and 4 Slide; 3 and other codes
                    // give None.
                    switch (this.CallMethod<int>("get_peekAnimationManager().options.animationType"))
                    {
                        case 0:
                            return PeekTemplateAnimation.None;
                        case 1:
                            return PeekTemplateAnimation.Resize;
                        case 2:
                            return PeekTemplateAnimation.Fade;
                        case 4:
                            return PeekTemplateAnimation.Slide;
                        default:
                            break;
                    }
                }
                catch (Exception)
                {
                    // A failed call, such as a tile with no peek animation manager, surfaces as
                    // NullReferenceException that carries the tile id.
                    throw new NullReferenceException("There is no animation/peektemplate set to the RadTile with id: " + this.Id);
                }

                return PeekTemplateAnimation.None;
            }
            set
            {
                // An unmapped enum value sends 0, so the animation becomes None.
                int animationType = 0;
                
                switch (value)
                {
                    case PeekTemplateAnimation.None:
                        animationType = 0;
                        break;
                    case PeekTemplateAnimation.Resize:
                        animationType = 1;
                        break;
                    case PeekTemplateAnimation.Fade:
                        animationType = 2;
                        break;
                    case PeekTemplateAnimation.Slide:
                        animationType = 4;
                        break;
                    default:
                        break;
                }

                try
                {
                    string methodCall = String.Format("get_peekAnimationManager().set_animationType({0})", animationType);
                    this.CallMethod<string>(methodCall);
                }
                catch (Exception)
                {
                    throw new Exception("PeekTemplate is not set to the RadTile.");
                }
            }
        }


        /// <summary>
        /// Gets the AnimationDuration property
        /// </summary>
        public int AnimationDuration
        {
            get
            {
                try
                {
                    return this.CallMethod<int>("get_peekAnimationManager().options.duration");
                }
                catch (Exception)
                {
                    throw new NullReferenceException("There is no animationduration/peektemplate set to the RadTile with id: " + this.Id);
                }
            }
        }


        /// <summary>
        /// Gets the easing property of the peekTemplate animation
        /// </summary>
        public string Easing
        {
            get
            {
                try
                {
                    return this.CallMethod<string>("get_peekAnimationManager().options.easing");
                }
                catch (Exception)
                {
                    throw new NullReferenceException("There is no easing/peektemplate set to the RadTile with id: " + this.Id);
                }
            }
        }
        

        /// <summary>
        /// Gets the Shape attribute of the Tile
        /// </summary>
        public TileShape Shape
        {
            get
            {
                // Shape 1 is Wide; 0 and any unknown value give Square.
                switch (this.CallMethod<int>("get_shape()"))
                {
                    case 0:
                        return TileShape.Square;
                    case 1:
                        return TileShape.Wide;
                    default:
                        return TileShape.Square;
                }
                
            }
        }


        /// <summary>
        /// Gets the tile type of the RadTile
        /// </summary>
        public TileType Type 
        {
            get
            {
                // The client tile type name maps to the enum of the same name; an unknown name
                // gives RadImageAndTextTile.
                switch (this.CallMethod<string>("get_tileType()"))
                {
                    case "RadImageAndTextTile":
                        return TileType.RadImageAndTextTile;
                    case "RadImageTile":
                        return TileType.RadImageTile;
                    case "RadTextTile":
                        return TileType.RadTextTile;
                    case "RadContentTemplateTile":
                        return TileType.RadContentTemplateTile;
                    case "RadLiveTile":
                        return TileType.RadLiveTile;
                    case "RadIconTile":
                        return TileType.RadIconTile;
                    default:
                        return TileType.RadImageAndTextTile;
                }
                
            }
        }
        
       

        #endregion

        #region Methods

        /// <summary>
        /// Gets a an object that can be used to assert the state of the control. 
        /// For example: Assert that the control has an attribute called "preload".
        /// </summary>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }


        /// <summary>
        /// Sets the underlying element object.
        /// </summary>
        /// <param name="e">The html element.</param>
        public override void AssignElement(ArtOfTest.WebAii.ObjectModel.Element e)
        {
            base.AssignElement(e);
            
        }


        private void InitializeTileLocator()
        {
            //class RadTile
            tileLocatior = new HtmlFindExpression(new string[]{
                "class=~RadTile", 
                "TagName=div"});
        }

        #endregion
    }

    /// <summary>
    /// Class wrapper for the ASP.NET AJAX RadTileList.
    /// </summary>
    public class RadTileList : HtmlContainerControl
    {
        private HtmlFindExpression tileListLocatior;


        #region Constructors
        //Constructors

        public RadTileList()
        {
            //Initialize the TileList locator
            InitializeTileListLocator();
        }


        public RadTileList(ArtOfTest.WebAii.ObjectModel.Element element)
            : base(element)
        {
            //Initialize the TileList locator
            InitializeTileListLocator();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the find expression used to locate this element in the page.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get { return tileListLocatior; }
        }


        /// <summary>
        /// Gets the client side locator of this element.
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                return String.Format("$find('{0}')", this.ID);
            }
        }


        /// <summary>
        /// Gets the clientId of the TileList.
        /// </summary>
        public string ClientId
        {
            get { return ID; }
        }


        /// <summary>
        /// Gets the {get}/sets the {set} visible state of the control.
        /// </summary>
        public bool Visible
        {
            get
            {
                return this.CallMethod<bool>("get_visible()");
            }
            set
            {
                string methodCall = String.Format("set_visible({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                this.CallMethod<string>(methodCall);
            }
        }


        /// <summary>
        /// Gets the {get}/sets the {set} width of the control body.
        /// </summary>
        public String Width
        {
            get
            {
                return this.CallMethod<string>("get_width()");
            }
            set
            {
                // The value is inserted unquoted, so a CSS text such as "200px" is not a valid
                // script literal; numeric text is.
                string methodCall = String.Format("set_width({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                this.CallMethod<string>(methodCall);
            }
        }


        /// <summary>
        /// Gets the skin applied to the control.
        /// </summary>
        public String Skin
        {
            get
            {
                return this.CallMethod<string>("Skin");                
            }
        }


        /// <summary>
        /// Gets the {get}/sets the {set} css-like Height of the TileList.
        /// </summary>
        public String Height
        {
            get
            {
                return this.CallMethod<string>("get_height()");
            }
            set
            {
                string methodCall = String.Format("set_height('{0}')", value.ToString().ToLower(CultureInfo.CurrentCulture));
                this.CallMethod<string>(methodCall);
            }
        }


        /// <summary>
        /// Gets a the count of all groups.
        /// </summary>
        public int GroupsCount                                                        
        {                     
            get
            {
                return this.CallMethod<int>("get_groups().get_count()");
            }                                                        
        }


        /// <summary>
        /// Gets the amount of rows
        /// </summary>
        public int TileRows                       
        {                      
            get
            {
                return this.CallMethod<int>("get_tileRows()");
            }                                                        
        }


        /// <summary>
        /// Clears the controls selection - collapses it.
        /// </summary>
        public void ClearSelection() 
        {
            this.CallMethod<string>("clearSelection()");
        }


        /// <summary>
        /// Gets the {get}/sets the {set} property that reflects the SelectionMode of the TileList.
        /// </summary>
        public TileListSelectionMode SelectionMode
        {
            get
            {
                // Selection codes: 0 Multiple, 1 None, 2 Single; unknown values read as Multiple.
                switch (this.CallMethod<int>("get_selectionMode();"))
                {
                    case 0:
                        return TileListSelectionMode.Multiple;
                    case 1:
                        return TileListSelectionMode.None;
                    case 2:
                        return TileListSelectionMode.Single;
                    default:
                        return TileListSelectionMode.Multiple;
                }
                
            }
            set
            {
                // Starts at 0 so that an unmapped enum value sends Multiple.
                int mode = 0;
                switch (value)
                {
                    //0
                    case TileListSelectionMode.Multiple:
                        mode = 0;
                        break;

                    //1
                    case TileListSelectionMode.None:
                        mode = 1;
                        break;

                    //2
                    case TileListSelectionMode.Single:
                        mode = 2;
                        break;

                    //always Multiple
                    default:
                        break;
                }

                string methodCall = String.Format("set_selectionMode({0})", mode);
                this.CallMethod<string>(methodCall);
            }
        }


        public TileListScrollingMode ScrollingMode
        {
            get
            {
                // Scrolling codes are powers of two: 1 Auto, 2 None, 4 Native, 8 Accelerated;
                // other values read as Auto.
                switch (this.CallMethod<int>("get_scrollingMode()"))
                {
                    case 1:
                        return TileListScrollingMode.Auto;
                    case 2:
                        return TileListScrollingMode.None;
                    case 4:
                        return TileListScrollingMode.Native;
                    case 8:
                        return TileListScrollingMode.Accelerated;
                    default:
                        return TileListScrollingMode.Auto;
                }
            }
            set
            {
                // An unmapped enum value sends 0, which the getter would read back as Auto.
                int mode = 0;
                switch (value)
                {

                    case TileListScrollingMode.Auto:
                        mode = 1;
                        break;

                    //2
                    case TileListScrollingMode.None:
                        mode = 2;
                        break;

                    //4
                    case TileListScrollingMode.Native:
                        mode = 4;
                        break;

                    //8
                    case TileListScrollingMode.Accelerated:
                        mode = 8;
                        break;

                    default:
                        break;
                }
                string methodCall = String.Format("set_scrollingMode({0})", mode);
                this.CallMethod<string>(methodCall);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Gets an instance of a RadTile by its Name.
        /// </summary>
        /// <param name="name">The Name value of the RadTile.</param>
        /// <returns>A RadTile or null.</returns>
        public RadTile GetTileByName(string name)
        {
            string methodCall = String.Format("get_tileByName('{0}').get_id()", name);
            // The client object's id is used to locate the matching RadTile element in the markup.
            string tileId = this.CallMethod<string>(methodCall);

            return this.Find.ById<RadTile>(tileId);            
        }


        /// <summary>
        /// Gets all selected tiles
        /// </summary>
        public List<RadTile> GetSelectedTiles()
        {
            List<RadTile> selectedTiles = new List<RadTile>();

            string getSelectedTilesCount = "get_selectedTiles().length";

            // get_selectedTiles() is called again for each index, so the selection must not change
            // during the loop.
            int count = this.CallMethod<int>(getSelectedTilesCount);
            for (int i = 0; i < count; i++)
            {
                string methodCall = string.Format("get_selectedTiles()["+i+"].get_id()");
                string tileId = this.CallMethod<string>(methodCall);

                selectedTiles.Add(this.Find.ById<RadTile>(tileId));
            }

            return selectedTiles;
        }


        /// <summary>
        /// Gets all tiles by group index.
        /// </summary>
        /// <param name="index">The Index value of the Group.</param>
        /// <returns>A List of RadTiles</returns>
        public List<RadTile> GetTilesByGroupIndex(int index)
        {
            List<RadTile> tilesInAGroup = new List<RadTile>();

            // Reads the groups' internal _array; an index outside the groups makes the client call
            // fail.
            string getSelectedTilesCount = "get_groups()._array[" + index.ToString() + "].get_tiles()._array.length";

            int count = this.CallMethod<int>(getSelectedTilesCount);
            for (int i = 0; i < count; i++)
            {
                string methodCall = string.Format("get_groups()._array[" + index.ToString() +"].get_tiles()._array[" + i.ToString() + "].get_id()");
                string tileId = this.CallMethod<string>(methodCall);

                tilesInAGroup.Add(this.Find.ById<RadTile>(tileId));
            }

            return tilesInAGroup;            
        }


        /// <summary>
        /// Returns a tile by index without checking the group index
        /// </summary>
        /// <param name="index">index</param>
        /// <returns>RadTile object</returns>
        public RadTile GetTileByAllTilesIndex(int index)
        {
            string methodCall = String.Format("get_tileByAllTilesIndex({0}).get_id()",index);
            string tileId = this.CallMethod<string>(methodCall);

            return this.Find.ById<RadTile>(tileId);
        }


        /// <summary>
        /// Gets the {get}/sets the {set} EnableDragAndDrop. When set to “true”, enables drag & drop reordering of tiles both within and among groups.
        /// </summary>
        public bool EnableDragAndDrop
        {
            get
            {
                return this.CallMethod<bool>("get_enableDragAndDrop()");
            }
            set
            {
                string methodCall = String.Format("set_enableDragAndDrop({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                this.CallMethod<bool>(methodCall);
            }
        }

        /// <summary>
        /// Gets a an object that can be used to assert the state of the control. 
        /// For example: Assert that the control has an attribute called "preload".
        /// </summary>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }


        /// <summary>
        /// Sets the underlying element object.
        /// </summary>
        /// <param name="e">The html element.</param>
        public override void AssignElement(ArtOfTest.WebAii.ObjectModel.Element e)
        {
            base.AssignElement(e);

        }


        private void InitializeTileListLocator()
        {
            //class RadTileList
            tileListLocatior = new HtmlFindExpression(new string[]{
                "class=~RadTileList", 
                "TagName=div"});

        }

        #endregion
    }
}
