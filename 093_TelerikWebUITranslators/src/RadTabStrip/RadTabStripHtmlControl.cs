using System;
using System.Collections.Generic;

using ArtOfTest.WebAii;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.Web.UI.Translators.RadTabStrip
{
    /// <summary>
    /// Represents the Telerik RadTabStrip control.
    /// </summary>
    public class RadTabStripHtmlControl : HtmlDiv
    {
        #region Fields (2)

        FindParam slocator;

        string clientId;

        #endregion Fields

        #region Constructors (2)

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="element">The element of the control.</param>
        public RadTabStripHtmlControl(Element element)
            : base(element)
        {
            // Both constructors build the locator, so Locator is never null.
            InitializeTabStripLocator();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public RadTabStripHtmlControl()
        {
            InitializeTabStripLocator();
        }

        #endregion Constructors

        #region Properties (5)

        /// <summary>
        /// Gets the RadTabStrip ClientSideLocator constracted
        /// by its ClientId.
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                // Client script reaches the control through $find with the client id, e.g.
                // "$find('RadTabStrip1')". ClientId is set only by AssignElement.
                return string.Format("$find('{0}')", ClientId);
            }
        }

        /// <summary>
        /// Gets the RadTabStrip FindParams for
        /// searching in the DOM.
        /// </summary>
        public override FindParam Locator
        {
            get
            {
                return slocator;
            }
        }

        /// <summary>
        /// Stays null until AssignElement sees a valid control.
        /// </summary>
        public string ClientId { get { return clientId; } }

        /// <summary>
        /// Gets the RadTabStrip root level tabs.
        /// </summary>
        public IList<RadTabHtmlControl> RootTabs
        {
            get
            {
                // Level 0 is the root level.
                return FindTabsByLevel(0);
            }
        }

        /// <summary>
        /// Gets all of the RadTabStrip tabs.
        /// </summary>
        public IList<RadTabHtmlControl> AllTabs
        {
            get
            {
                // get_allTabs() runs in the browser before every tab search. The result is a new
                // list, so changing it does not affect the control.
                InitializeTabs();
                return new List<RadTabHtmlControl>(Find.AllControls<RadTabHtmlControl>());
            }
        }

        /// <summary>
        /// Gets a value indicating whether the RadTabStrip is enabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return CallMethod<bool>("get_enabled()");
            }
        }

        /// <summary>
        /// Gets the MultiPageId of the RadTabStrip if its MultiPageID property is set.
        /// </summary>
        public string MultiPageId
        {
            get
            {
                return CallMethod<string>("get_multiPageID()");
            }
        }

        /// <summary>
        /// Gets a value indicating whether the RadTabStrip has MultiplePage property set.
        /// </summary>
        public bool HasMultiPage
        {
            get
            {
                string id;
                // True only when get_multiPageID() returns a non-empty id.
                return IsMultiPageEnabled(out id);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the RadTabStrip MultiPage property is visible.
        /// </summary>
        public bool MultiPageVisible
        {
            get
            {
                string id;

                // Without a MultiPage, the getter returns false and the setter does nothing.
                // Neither raises an error.
                if (!IsMultiPageEnabled(out id))
                {
                    return false;
                }

                const string multiPageVisible = "$find('{0}').get_visible()";
                string visibility = string.Format(multiPageVisible, id);

                string result = OwnerBrowser.Actions.InvokeScript(visibility);
                // bool.Parse throws FormatException unless the script result is "true" or "false",
                // in any letter case.
                return bool.Parse(result);
            }
            set
            {
                string id;

                if (!IsMultiPageEnabled(out id))
                {
                    return;
                }

                const string multiPageVisible = "$find('{0}').set_visible({1})";
                // The bool is written into the script as a boolean literal, e.g. set_visible(true).
                string visibility = string.Format(multiPageVisible, id, value ? "true" : "false");

                OwnerBrowser.Actions.InvokeScript(visibility);
            }
        }

        /// <summary>
        /// Gets the RadTabStrip MultiPageView's count.
        /// </summary>
        public int MultiPageViewsCount
        {
            get
            {
                string id;

                if (!IsMultiPageEnabled(out id))
                {
                    // -1 means there is no MultiPage. 0 means a MultiPage with no views.
                    return -1;
                }

                const string multiPageViewCount = "$find('{0}').get_pageViews().get_count()";
                string count = string.Format(multiPageViewCount, id);

                string result = OwnerBrowser.Actions.InvokeScript(count);
                // int.Parse throws FormatException on a non-numeric script result.
                return int.Parse(result);
            }
        }

        /// <summary>
        /// Gets or sets the RadTabStrip MultiPageView's selected index.
        /// </summary>
        public int MultiPageSelectedIndex
        {
            get
            {
                string id;

                if (!IsMultiPageEnabled(out id))
                {
                    // -1 means there is no MultiPage.
                    return -1;
                }

                const string multiPageSelectedIndex = "$find('{0}').get_selectedIndex()";
                string selectedIndex = string.Format(multiPageSelectedIndex, id);

                string result = OwnerBrowser.Actions.InvokeScript(selectedIndex);
                return int.Parse(result);
            }
            set
            {
                string id;

                if (!IsMultiPageEnabled(out id))
                {
                    // The value is silently ignored when no MultiPage is attached.
                    return;
                }

                const string multiPageSelectedIndex = "$find('{0}').set_selectedIndex('{1}')";
                string selectedIndex = string.Format(multiPageSelectedIndex, id, value);

                OwnerBrowser.Actions.InvokeScript(selectedIndex);
            }
        }

        #endregion Properties

        #region Methods (11)

        // Public Methods (9) 

        /// <summary>
        /// Finds a tab by tab text.
        /// </summary>
        /// <param name="tabText">The tab text.</param>
        public RadTabHtmlControl FindTabByText(string tabText)
        {
            return FindTab(tab => tab.Text == tabText);
        }

        /// <summary>
        /// Finds tab by Tab Value property.
        /// </summary>
        /// <param name="tabValue">The Tab's Value property.</param>
        public RadTabHtmlControl FindTabByValue(string tabValue)
        {
            return FindTab(tab => tab.TabValue == tabValue);
        }

        /// <summary>
        /// Finds a single tab control by predicate.
        /// </summary>
        /// <param name="predicate">A method to define how to find the tab.</param>
        public RadTabHtmlControl FindTab(Predicate<RadTabHtmlControl> predicate)
        {
            // Runs get_allTabs() before the DOM search, as AllTabs does.
            InitializeTabs();
            return Find.ByCustom<RadTabHtmlControl>(predicate);
        }

        /// <summary>
        /// Finds a multiple tabs control by predicate.
        /// </summary>
        /// <param name="predicate">A method to define how to find the tabs.</param>
        public IList<RadTabHtmlControl> FindTabs(Predicate<RadTabHtmlControl> predicate)
        {
            InitializeTabs();
            return new List<RadTabHtmlControl>(Find.AllByCustom<RadTabHtmlControl>(predicate));
        }

        /// <summary>
        /// Gets the tabs at a specific nested level.
        /// </summary>
        /// <param name="level">The number of nested child tabs of the root a tab belongs.</param>
        public IList<RadTabHtmlControl> FindTabsByLevel(int level)
        {
            // Root tabs are level 0, their children are level 1, and so on.
            return FindTabs(tab => tab.Level == level);
        }

        /// <summary>
        /// Enables the RadTabStrip.
        /// </summary>
        public void Enable()
        {
            CallMethod("enable()");
        }

        /// <summary>
        /// Disables the RadTabStrip.
        /// </summary>
        public void Disable()
        {
            CallMethod("disable()");
        }

        /// <summary>
        /// Overriden Method. Fetch RadTabStrip Clientid if the Element Id is valid.
        /// </summary>
        /// <param name="e">The Element that was identified as this control in the DOM tree.</param>
        public override void AssignElement(ArtOfTest.WebAii.ObjectModel.Element e)
        {
            // The base call comes first so that ValidateControl checks the newly assigned element.
            base.AssignElement(e);

            // Get the id so it can be used directly in scripts. The presense of an 
            // id is optional.
            if (ValidateControl())
            {
                this.clientId = e.IdAttributeValue;
            }
        }

        /// <summary>
        /// Initializes RadTabStrip's all tabs.
        /// </summary>
        public void InitializeTabs()
        {
            CallMethod("get_allTabs()");
        }

        // Private Methods (2) 

        /// <summary>
        /// Checks whether RadTabStrip's MultiPage is enabled and returns out the MultiPage id.
        /// </summary>
        /// <param name="id">The MultiPage Id.</param>
        private bool IsMultiPageEnabled(out string id)
        {
            // Every MultiPage member calls this, so each one costs a get_multiPageID() script call
            // before its own script.
            id = MultiPageId;
            return !string.IsNullOrEmpty(id);
        }

        /// <summary>
        /// Prepare the control's search parameters.
        /// </summary>
        private void InitializeTabStripLocator()
        {
            // "=~" is a partial match, so any class attribute containing this text matches, e.g.
            // "RadTabStrip RadTabStrip_Default".
            slocator = new FindParam(new string[] { 
                "class=~RadTabStrip RadTabStrip_"
            });

            // Set tag name.
            slocator.TagName = "div";
        }

        #endregion Methods
    }
}
