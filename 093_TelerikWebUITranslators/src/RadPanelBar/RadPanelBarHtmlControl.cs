namespace Telerik.Web.UI.Translators.RadPanelBar
{
    using System;
    using System.Collections.Generic;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
    using ArtOfTest.WebAii.ObjectModel;

    /// <summary>
    /// RadPanelBar 2008.3.1314
    /// </summary>
    public class RadPanelBarHtmlControl : HtmlContainerControl
    {
        #region Class Members
        /// <summary>
        /// Locator shared by both constructors. It is rebuilt for each instance, not cached
        /// statically.
        /// </summary>
        private FindParam slocator;
        private string clientId;        
        #endregion
        
        #region Constructor
        /// <summary>
        /// Constructs an HtmlControl class utilizing the Element that is passed.
        /// </summary>
        /// <param name="element"></param>
        public RadPanelBarHtmlControl(Element element) : base (element)
        {
            // The locator must exist before the framework asks for Locator, so both constructors
            // build it.
            InitializePanelBarLocator();
        }

        /// <summary>
        /// Constructs an HtmlControl class.
        /// </summary>
        public RadPanelBarHtmlControl()
        {
            InitializePanelBarLocator();
        }
        #endregion

        public override string ClientSideLocator
        {
            get
            {
                // A client-side expression that finds the control's component object by its id.
                // For example, an id of "RadPanelBar1" gives $find('RadPanelBar1'). Before an
                // element is assigned, ClientId is null and the id part is empty.
                return string.Format("$find('{0}')", this.ClientId);
            }
        }
        public override FindParam Locator
        {
            get
            {
                // Return our locator for the panel bar
                return slocator;
            }
        }

        /// <summary>
        /// returns the client id for this control.
        /// </summary>
        public string ClientId
        {
            get
            {
                return this.clientId;
            }
        }

        /// <summary>
        /// Returns the value of the 'enabled' property on the client.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return this.CallMethod<bool>("get_enabled()");
            }
        }

        /// <summary>
        /// returns the owning items under the root.
        /// </summary>
        public IList<RadPanelBarItemHtmlControl> RootItems
        {
            get
            {
                // Root items are those at level 0.
                return FindItemsByLevel(0);
            }
        }

        /// <summary>
        /// returns all the items under this panel.
        /// </summary>
        public IList<RadPanelBarItemHtmlControl> AllItems
        {
            get
            {
                // Every item search first calls the client get_allItems() method, so the same
                // client call happens before each lookup here and in FindItem and FindItems.
                InitializeItems();
                // Copied into a new list, so callers may change the result without touching the
                // search.
                return new List<RadPanelBarItemHtmlControl>(this.Find.AllControls<RadPanelBarItemHtmlControl>());
            }
        }
        
        #region Method

        /// <summary>
        /// Uses RadPanelBarItem.Text property to find and return an item.
        /// </summary>
        /// <param name="itemText">specify the text to match.</param>
        /// <returns></returns>
        public RadPanelBarItemHtmlControl FindItemByText(string itemText)
        {
            // Compares with string equality, so the match is case-sensitive and a null itemText
            // only matches items whose Text is null.
            return FindItem(delegate(RadPanelBarItemHtmlControl item) { return item.Text == itemText; });
        }

        /// <summary>
        /// Uses RadPanelBarItem.ItemValue property to find and return an item.
        /// </summary>
        /// <param name="itemValue">specify the value to match</param>
        /// <returns></returns>
        public RadPanelBarItemHtmlControl FindItemByValue(string itemValue)
        {
            return FindItem(delegate(RadPanelBarItemHtmlControl item) { return item.ItemValue == itemValue; });
        }

        /// <summary>
        /// custom search using a predicate.
        /// </summary>
        /// <param name="predicate">the custom delegate for searching.</param>
        /// <returns></returns>
        public RadPanelBarItemHtmlControl FindItem(Predicate<RadPanelBarItemHtmlControl> predicate)
        {
            InitializeItems();
            // Returns a single match through Find.ByCustom, while FindItems uses AllByCustom for
            // every match.
            return this.Find.ByCustom<RadPanelBarItemHtmlControl>(predicate);
        }

        /// <summary>
        /// returns a list of items matching the given level.
        /// </summary>
        /// <param name="level"></param>
        public IList<RadPanelBarItemHtmlControl> FindItemsByLevel(int level)
        {
            return FindItems(delegate(RadPanelBarItemHtmlControl item) { return item.Level == level; });
        }

        /// <summary>
        /// returns a list of items using a custom predicate.
        /// </summary>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public IList<RadPanelBarItemHtmlControl> FindItems(Predicate<RadPanelBarItemHtmlControl> predicate)
        {
            InitializeItems();
            return new List<RadPanelBarItemHtmlControl>(this.Find.AllByCustom<RadPanelBarItemHtmlControl>(predicate));
        }

        /// <summary>
        /// client method: enable()
        /// </summary>
        public void Enable()
        {
            CallMethod("enable()");
        }

        /// <summary>
        /// client method: disable()
        /// </summary>
        public void Disable()
        {
            CallMethod("disable()");
        }

        /// <summary>
        /// client method: enableEvents()
        /// </summary>
        public void EnableEvents()
        {
            CallMethod("enableEvents()");
        }

        /// <summary>
        /// client method: disableEvents()
        /// </summary>
        public void DisableEvents()
        {
            CallMethod("disableEvents()");
        }

        /// <summary>
        /// The client id is taken only after the base class has assigned the element, and only when
        /// ValidateControl accepts it. Otherwise clientId keeps its previous value, which is null
        /// on a new instance.
        /// </summary>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            if (ValidateControl())
            {
                // initialize client id
                this.clientId = e.IdAttributeValue;
            }
        }

        /// <summary>
        /// Public so that callers can run the client get_allItems() call themselves before using
        /// Find directly.
        /// </summary>
        public void InitializeItems()
        {
            CallMethod("get_allItems()");
        }
        #endregion

        #region Helpers

        private void InitializePanelBarLocator()
        {
            // Create our find locator for the panel bar
            slocator = new FindParam(new string[] { "class=~RadPanelBar RadPanelBar" });
            // The class match and the div tag name must both hold. The "=~" prefix on the class
            // attribute is a partial match in WebAii's find syntax.
            slocator.TagName = "div"; // Tell it to search for div elements
        }

        #endregion
    }
}
