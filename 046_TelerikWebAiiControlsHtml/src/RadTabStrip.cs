/*
 * Provides the base tab and tab strip wrappers that the other tab classes build on. BaseTabStrip
 * is found as a div whose class contains RadTabStrip and takes its client ID from the element's id
 * attribute. It finds tabs by searching its own element, usually after calling the client's
 * get_allTabs through InitializeTabs, and RootTabs and AllTabs cache those results until the strip
 * is reassigned. BaseTab locates rtsLI list items, builds its client locator from the owning
 * strip's ID and its own element, and reads or changes tab state through script calls. Navigation
 * goes through the tab's rtsLink anchor when it has a real URL, and the multi-page members act on
 * a separate client component named by the strip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Exceptions;

using ArtOfTest.WebAii.Controls.HtmlControls;


namespace Telerik.WebAii.Controls.Html
{
    public class BaseTab : HtmlContainerControl
    {
        #region Fields (4)
        /// <summary>
        /// Set by InitializeTabLocator to match li elements whose class contains rtsLI, and
        /// returned by LocatorExpression.
        /// </summary>
        private HtmlFindExpression expressionList;
        /// <summary>
        /// ID of the owning BaseTabStrip, filled in AssignElement. ClientSideLocator cannot resolve
        /// the tab without it.
        /// </summary>
        private string tabStripId;
        private HtmlAnchor linkElement;
        IList<BaseTab> tabList;
        #endregion Fields

        #region Constructors (2)
        public BaseTab()
        {
            InitializeTabLocator();
        }

        public BaseTab(Element element)
            : base(element)
        {
            InitializeTabLocator();
        }
        #endregion Constructors

        #region Properties (15)

        public override string ClientSideLocator
        {
            get
            {
                // Asks the strip's client object to map this tab's DOM element to its client item,
                // so every tab script call goes through the strip named by tabStripId.
                return string.Format("$find('{0}')._extractItemFromDomElement({1})",
                    tabStripId, base.GetElementByTagNameClientSideLocator);
            }
        }

        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get
            {
                return this.expressionList;
            }
        }

        public string NavigateUrl
        {
            get { return CallMethod<string>("get_navigateUrl()"); }
            set { CallMethod<string>(string.Format("set_navigateUrl('{0}')", value)); }
        }

        public string Text
        {
            get { return CallMethod<string>("get_text()"); }
            // Backslashes are doubled before quotes are escaped, so the backslashes added for
            // quotes are not doubled again. Null is sent as an empty string. Example: It's becomes
            // set_text('It\'s').
            set { CallMethod<string>(string.Format("set_text('{0}')", (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'"))); }
        }

        public string TabValue
        {
            get { return CallMethod<string>("get_value()"); }
            set { CallMethod<string>(string.Format("set_value('{0}')", (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'"))); }
        }

        /// <summary>
        /// Specifies the depth within the tab hierarchy. Root tabs have Level=0.
        /// Subtabs have a higher Level value.
        /// </summary>
        public int Level
        {
            get { return CallMethod<int>("get_level()"); }
        }

        public int Index
        {
            get { return CallMethod<int>("get_index()"); }
        }

        public IList<BaseTab> Tabs
        {
            get
            {
                if(this.tabList == null)
                {
                    //get the 'uls' that constains this tab children
                    int nestedLevel = int.Parse((this.Parent<HtmlDiv>()).CssClass.Substring(17, 1)) + 1;
                    string getAllTabsCommand = "rtsLevel rtsLevel" + nestedLevel.ToString();
                    // Of the strip's containers of the next level, the one whose tabs have this tab as
                    // their client parent is used.
                    HtmlDiv container = this.Parent<BaseTabStrip>().Find.AllByAttributes<HtmlDiv>("class=~"+ getAllTabsCommand).First(div => div.Find.AllControls<BaseTab>()[0].CallMethod<bool>("get_parent() === " + this.ClientSideLocator));

                    // Built once; later reads return the same list.
                    tabList = new List<BaseTab>(container.Find.AllControls<BaseTab>());
                }

                return tabList;
            }
        }

        public int TabCount
        {
            get
            {
                // Counts the tab's child collection on the client.
                return CallMethod<int>("get_tabs().get_count()"); ;
            }
        }

        public bool Enabled
        {
            get { return CallMethod<bool>("get_enabled()"); }
            // The bool is sent as a boolean literal.
            set { CallMethod<bool>(string.Format("set_enabled({0})", value ? "true" : "false")); }
        }

        public bool Selected
        {
            get { return CallMethod<bool>("get_selected()"); }
            set { CallMethod<bool>(string.Format("set_selected({0})", value ? "true" : "false")); }
        }

        public bool Visible
        {
            // Comes from IsVisible rather than from a client getter.
            get { return IsVisible(); }
        }

        public bool HasChildren
        {
            get
            {
                return this.TabCount > 0;
            }
        }

        public bool ShouldNavigate
        {
            get
            {
                // A URL counts as navigable only if it is non-empty and contains no '#'. For
                // example, 'page.aspx' navigates, while '#' or 'page.aspx#top' do not. NavigateUrl
                // is read up to twice, each time through a client call.
                return !this.NavigateUrl.Contains("#") && (this.NavigateUrl != "");
            }
        }
        #endregion Properties

        #region Public Methods (8)

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            if(base.ValidateControl())
            {

                tabStripId = this.Parent<BaseTabStrip>().ID;

                try
                {
                    // When this lookup throws, the exception is swallowed and linkElement stays
                    // null.
                    this.linkElement = this.Find.ByAttributes("class=~rtsLink").As<HtmlAnchor>();
                }
                catch (Exception)//This means that it is a HTML Tab without links
                {}
            }
        }

        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        public BaseTab FindTabByText(string tabText)
        {
            // Searches with this tab's own Find, so matching is limited to what lies within the
            // tab's element.
            return FindTab((tab) => tab.Text == tabText);
        }

        public BaseTab FindTab(Predicate<BaseTab> predicate)
        {
            return this.Find.ByCustom(predicate);
        }

        public void Select()
        {
            base.CallMethod("select()");
        }

        public void Unselect()
        {
            base.CallMethod("unselect()");
        }

        public void Navigate()
        {
            // Clicking the anchor lets the browser follow the link. An empty URL, or one
            // containing '#', throws InvalidOperationException instead.
            if(this.ShouldNavigate)
            {
                this.linkElement.Click();
            }
            else
            {
                throw new InvalidOperationException("Cannot navigate -- NavigateURL is not set!");
            }
        }

        public override void Click()
        {
            if(this.ShouldNavigate)
            {
                this.Navigate();
            }
            else
            {
                // With no real URL, the client object's click() is called instead of the anchor.
                CallMethod("click()");
            }
        }

        /// <summary>
        /// Makes the same choice as Click(), but when there is nothing to navigate it falls back to
        /// the base control click with the isClosing flag.
        /// </summary>
        public override void Click(bool isClosing)
        {
            if(this.ShouldNavigate)
            {
                this.Navigate();
            }
            else
            {
                base.Click(isClosing);
            }
        }

        #endregion Public Methods

        #region Private methods (1)

        /// <summary>
        /// Protected so derived tabs can reuse it. RadTab hides it with its own private version,
        /// while RadLightTab calls this one.
        /// </summary>
        protected void InitializeTabLocator()
        {
            var parentTabStrip = new HtmlFindExpression("class=~rtsLI", "tagname=li");

            this.expressionList = parentTabStrip;
        }
        #endregion
    }

    public class BaseTabStrip : HtmlDiv
    {
        #region Fields (3)
        private HtmlFindExpression expressionList;
        /// <summary>
        /// Copied from the element's id attribute in AssignElement; ClientSideLocator passes it to
        /// $find.
        /// </summary>
        private string clientId;
        #endregion Fields

        #region Constructors (2)
        public BaseTabStrip(Element element)
            :base(element)
        {
            this.InitializeTabStripLocator();
        }

        public BaseTabStrip()
        {
            this.InitializeTabStripLocator();
        }
        #endregion Constructors

        #region Properties (7)
        #region LocatorExpression Property
        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get
            {
                return this.expressionList;
            }
        }
        #endregion

        public override string ClientSideLocator
        {
            get { return string.Format("$find('{0}')", this.ClientId); }
        }

        public string ClientId
        {
            get { return this.clientId; }
        }

        public RenderMode RenderMode
        {
            get
            {
                try
                {
                    // Client values 1 to 4 map to Classic, Lightweight, Native and Mobile; any
                    // other number is Classic.
                    int value = CallMethod<int>("_renderMode");

                    switch (value)
                    {
                        case 1: return RenderMode.Classic;
                        case 2: return RenderMode.Lightweight;
                        case 3: return RenderMode.Native;
                        case 4: return RenderMode.Mobile;
                        default: return RenderMode.Classic;
                    }
                }
                catch (Exception ex)//render mode is not supported in all versions
                {
                    // Only an exact ExecuteCommandException is treated as Classic, so its
                    // subclasses and all other exceptions are rethrown with their stack intact.
                    if (ex.GetType().Equals(typeof(ExecuteCommandException)))
                    {
                        return RenderMode.Classic;
                    }

                    throw;
                }
            }
        }

        /// <summary>
        /// Caches FindTabsByLevel(0). AssignElement resets it to null so a reassigned strip
        /// searches again.
        /// </summary>
        private IList<BaseTab> rootTabs = null;
        public IList<BaseTab> RootTabs
        {
            get
            {
                if (this.rootTabs == null)
                {
                    this.rootTabs = this.FindTabsByLevel(0);
                }

                return this.rootTabs;
            }
        }

        private IList<BaseTab> allTabs = null;
        public IList<BaseTab> AllTabs
        {
            get
            {
                if (this.allTabs == null)
                {
                    // get_allTabs runs on the client before the search, as in FindTab and
                    // FindTabs.
                    this.InitializeTabs();
                    this.allTabs = new List<BaseTab>(this.Find.AllControls<BaseTab>());
                }

                return this.allTabs;
            }
        }

        public bool Enabled
        {
            get
            {
                return CallMethod<bool>("get_enabled()");
            }
        }

        public TabStripOrientationType OrientationType
        {
            get
            {
                //0 - HorizontalTop
                //1 - HorizontalBottom
                //2 - VerticalRight
                //3 - VerticalLeft
                int value = CallMethod<int>("_orientation");

                switch (value)
                {
                    case 0: return TabStripOrientationType.HorizontalTop;
                    case 1: return TabStripOrientationType.HorizontalBottom;
                    case 2: return TabStripOrientationType.VerticalRight;
                    case 3: return TabStripOrientationType.VerticalLeft;
                    default: return TabStripOrientationType.HorizontalTop;
                }
            }
        }

        public string MultiPageId
        {
            get
            {
                return CallMethod<string>("get_multiPageID()");
            }
        }

        public bool HasMultiPage
        {
            get
            {
                string nothing;
                // Only the bool is used; the id output is discarded.
                return IsMultiPageEnabled(out nothing);
            }
        }

        public bool MultiPageVisible
        {
            get
            {
                string id;
                // Without a multi-page ID this returns false without running script, and the
                // setter likewise does nothing.
                if (!IsMultiPageEnabled(out id))
                    return false;

                string getVisibilityCommand = string.Format("$find('{0}').get_visible()", id);
                // Runs the script through the browser rather than CallMethod, because the target
                // is the multi-page component, not this strip. The reply text is parsed, so
                // anything other than a true or false string makes bool.Parse throw.
                return bool.Parse(this.OwnerBrowser.Actions.InvokeScript(getVisibilityCommand));
            }
            set
            {
                string id;
                if (!IsMultiPageEnabled(out id))
                    return;

                // The bool is sent as a boolean literal.
                string setVisibilityCommand = string.Format("$find('{0}').set_visible({1})", id, value ? "true" : "false");
                this.OwnerBrowser.Actions.InvokeScript(setVisibilityCommand);
            }
        }

        public int MultiPageViewsCount
        {
            get
            {
                string id;
                // -1 means no multi-page is linked, a value a real count cannot take.
                if (!IsMultiPageEnabled(out id))
                    return -1;

                string getViewsCountCommand = string.Format("$find('{0}').get_pageViews().get_count()", id);
                return int.Parse(this.OwnerBrowser.Actions.InvokeScript(getViewsCountCommand));
            }
        }

        public int MultiPageSelectedIndex
        {
            get
            {
                string id;
                if (!IsMultiPageEnabled(out id))
                    return -1;

                string getSelectedIndexCommand = string.Format("$find('{0}').get_selectedIndex()", id);
                return int.Parse(this.OwnerBrowser.Actions.InvokeScript(getSelectedIndexCommand));
            }
            set
            {
                string id;
                if (!IsMultiPageEnabled(out id))
                    return;

                // The index is sent quoted, as a string such as '2'.
                string setSelectedIndexCommand = string.Format("$find('{0}').set_selectedIndex('{1}')", id, value);
                this.OwnerBrowser.Actions.InvokeScript(setSelectedIndexCommand);
            } 
        }

        #endregion Properties

        #region Public Methods (7)

        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        public BaseTab FindTabByText(string tabText)
        {
            // Unlike FindTab and FindTabs, this search does not call InitializeTabs first.
            return this.Find.ByCustom<BaseTab>((tab)=>
                {
                    if(tab.Text == tabText)
                    {
                        return true;
                    }

                    return false;
                });
        }

        public BaseTab FindTabByValue(string tabValue)
        {
            // Goes through FindTab, so only elements matching the RadTab locator are considered,
            // and the result is returned as a BaseTab.
            return FindTab((tab)=>
                tab.TabValue == tabValue);
        }

        public BaseTab FindTab(Predicate<RadTab> predicate)
        {
            this.InitializeTabs();

            return this.Find.ByCustom<RadTab>(predicate);
        }

        /// <summary>
        /// Searches for Tabs in the entire tab strip. 
        /// </summary>
        public IList<BaseTab> FindTabs(Predicate<BaseTab> predicate)
        {
            this.InitializeTabs();

            // The matches are copied into a new list, so callers can change the list without
            // touching the search result.
            return new List<BaseTab>(this.Find.AllByCustom<BaseTab>(predicate));
        }

        /// <summary>
        /// Returns a list of BaseTab objects with the same Level.
        /// <remarks>Level refers to the depth within the tab hierarchy.
        /// Root tabs have Level=0. Subtabs have a higher Level value.</remarks>
        /// </summary>
        public IList<BaseTab> FindTabsByLevel(int level)
        {
            // Each candidate's Level is a separate client call, so the cost grows with the number
            // of tabs.
            return FindTabs((tab) => tab.Level == level);
        }

        public void Enable()
        {
            CallMethod("enable()");
        }

        public void Disable()
        {
            CallMethod("disable()");
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            if (base.ValidateControl())
            {
                // Both caches are cleared on a valid reassignment, so RootTabs and AllTabs then
                // rebuild from the new element.
                this.allTabs = null;
                this.rootTabs = null;

                this.clientId = e.IdAttributeValue;
            }
        }

        public void InitializeTabs()
        {
            // The client's result is discarded.
            CallMethod("get_allTabs()");
        }
        #endregion Public Methods

        #region Private methods (2)

        private bool IsMultiPageEnabled(out string id)
        {
            id = this.MultiPageId;
            // A null or empty multi-page ID counts as no multi-page; the id is still passed out
            // through the parameter.
            return !string.IsNullOrEmpty(id);
        }

        private void InitializeTabStripLocator()
        {
            // Matches div elements whose class contains RadTabStrip.
            var startTag = new HtmlFindExpression("class=~RadTabStrip", "TagName=div");

            expressionList = startTag;
        }
        #endregion
    }
}
