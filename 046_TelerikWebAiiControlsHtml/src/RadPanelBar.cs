/*
 * Wraps a panel bar and its items as WebAii controls. RadPanelBar reads client-side settings
 * through CallMethod on the component found by $find, using the element id stored in
 * AssignElement. It finds items by searching the DOM after invoking the client get_allItems()
 * call. Item lists are built lazily and cleared on each validated AssignElement. RadPanelBarItem
 * caches its text, link and expand handle when assigned, and lazily lists the items nested beneath
 * it.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html.Design.PanelBar;

namespace Telerik.WebAii.Controls.Html
{
    [ControlGenerator(typeof(PanelBarGenerator), GeneratorLocation.End)]
    public class RadPanelBar : HtmlContainerControl
    {
        #region Private members

        private HtmlFindExpression expressionList = null;
        /// <summary>
        /// Set from the element's id in AssignElement. It is used by ClientSideLocator and read by
        /// each item through Parent&lt;RadPanelBar&gt;().ClientId.
        /// </summary>
        private string clientId;
        /// <summary>
        /// Lazy caches filled by AllItems and RootItems. Each validated AssignElement resets them
        /// to null, so a reassigned panel bar rebuilds them on the next access.
        /// </summary>
        private IList<RadPanelBarItem> allItems;
        private IList<RadPanelBarItem> rootItems;

        #endregion

        #region Constructors

        public RadPanelBar(Element element)
            : base(element)
        {
            InitializePanelBarLocator();
        }

        public RadPanelBar()
            : base()
        {
            InitializePanelBarLocator();
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Gets client side locator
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

        #region Public members

        /// <summary>
        /// Gets ClientId of the PanelBar
        /// </summary>
        public string ClientId
        {
            get { return clientId; }
        }

        /// <summary>
        /// Indicates whether Items in PanelBar shoud be expanded
        /// </summary>       
        public bool FullExpandedItem
        {
            get
            {                                
                return this.CallMethod<bool>("get_fullExpandedItem()");
            }
        }

        /// <summary>
        /// Indicates whether only one Item should be expanded
        /// </summary>        
        public bool SingleExpandedItem
        {
            get
            {
                return this.CallMethod<bool>("get_singleExpandedItem()");
            }
        }

        /// <summary>
        /// Indicates whether the RadPanelBar is enabled/disabled
        /// </summary>        
        public bool Enabled
        {
            get
            {
                return this.CallMethod<bool>("get_enabled()");
            }
        }

        /// <summary>
        ///  Gets the render mode of the panelbar.
        /// </summary>        
        public RenderMode RenderMode
        {
            get
            {
                try
                {
                    // Reads the client field _renderMode and maps 1 to 4 onto Classic,
                    // Lightweight, Native and Mobile; any other number, such as 0, yields Classic.
                    int mode = this.CallMethod<int>("_renderMode");

                    switch (mode)
                    {
                        case 1:
                            return RenderMode.Classic;
                        case 2:
                            return RenderMode.Lightweight;
                        case 3:
                            return RenderMode.Native;
                        case 4:
                            return RenderMode.Mobile;
                        default:
                            return RenderMode.Classic;
                    }
                }
                catch (Exception ex)
                {
                    // the control generator sometimes inserts a forced call to get_renderMode 
                    // and this wrapper treats the command as an invalid command (even though its a propertygetter, 
                    // i judge it as a method call in the panel embedded js library)... 
                    // the solution here is catching the exception and returing the default rendermode value
                    if (ex.GetType().
                        Equals(typeof(ArtOfTest.WebAii.Exceptions.ExecuteCommandException)))
                    {
                        // The type comparison is exact, so only an ExecuteCommandException itself
                        // maps to Classic; subclasses of it and every other exception type are
                        // rethrown.
                        return RenderMode.Classic;
                    }

                    // otherwise, that exception is not handled by the ifs and must be rethrown
                    throw ex;
                }
            }
        }

        public IList<RadPanelBarItem> RootItems
        {
            get
            {
                if (rootItems == null)
                {
                    // Root items are those with a Level of 0. They are found through
                    // FindItemsByLevel and kept until the next AssignElement.
                    rootItems = FindItemsByLevel(0);
                }

                return rootItems;
            }
        }

        public IList<RadPanelBarItem> AllItems
        {
            get
            {
                if (allItems == null)
                {
                    // The client get_allItems() call runs before the DOM search, and its return
                    // value is discarded.
                    InitializeItems();
                    allItems = new List<RadPanelBarItem>(Find.AllControls<RadPanelBarItem>());
                }

                return allItems;
            }
        }

        /// <summary>
        /// Compares exact, case-sensitive text against each candidate and returns whatever
        /// Find.ByCustom yields for the first match.
        /// </summary>
        public RadPanelBarItem FindItemByText(string itemText)
        {
            return FindItem(delegate(RadPanelBarItem item)
            {
                return item.Text == itemText;
            });
        }

        public RadPanelBarItem FindItemByValue(string itemValue)
        {
            return FindItem(delegate(RadPanelBarItem item)
            {
                return item.ItemValue == itemValue;
            });
        }

        /// <summary>
        /// Every predicate lookup first runs InitializeItems and then hands the predicate to
        /// Find.ByCustom.
        /// </summary>
        public RadPanelBarItem FindItem(Predicate<RadPanelBarItem> predicate)
        {
            InitializeItems();
            return Find.ByCustom(predicate);
        }

        public IList<RadPanelBarItem> FindItemsByLevel(int level)
        {
            return FindItems(delegate(RadPanelBarItem item)
            {
                return item.Level == level;
            });
        }

        /// <summary>
        /// Builds a new list on every call, unlike the cached RootItems and AllItems.
        /// </summary>
        public IList<RadPanelBarItem> FindItems(Predicate<RadPanelBarItem> predicate)
        {
            InitializeItems();
            return new List<RadPanelBarItem>(Find.AllByCustom(predicate));
        }

        public void Enable()
        {
            CallMethod("enable()");
        }

        public void Disable()
        {
            CallMethod("disable()");
        }

        public void EnableEvents()
        {
            CallMethod("enableEvents()");
        }

        public void DisableEvents()
        {
            CallMethod("disableEvents()");
        }

        /// <summary>
        /// Gets a ControlAssert object for this instance. Use the ControlAssert
        /// object to perform asserts of different types on this instance.
        /// </summary>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            if (ValidateControl())
            {
                allItems = null;
                rootItems = null;
                // The id is stored only after ValidateControl succeeds, so ClientSideLocator and
                // the item lookups of panelBarId depend on a validated assignment.
                clientId = e.IdAttributeValue;
            }
        }

        public void InitializeItems()
        {
            CallMethod("get_allItems()");
        }

        #endregion

        private void InitializePanelBarLocator()
        {
            // Matches div elements whose class contains 'RadPanelBar RadPanelBar' exactly as
            // written.
            expressionList = new HtmlFindExpression(new string[] { "class=~RadPanelBar RadPanelBar", "TagName=div" });
        }
    }

    #region RadPanelBarItem

    [Serializable]
    public class RadPanelBarItem : BasePanelBarItem
    {
        #region Private members

        private HtmlFindExpression expressionList = null;

        /// <summary>
        /// Taken from the enclosing RadPanelBar's ClientId during AssignElement.
        /// </summary>
        private string panelBarId;
        private string itemText;
        private HtmlAnchor linkElement;
        private IList<RadPanelBarItem> itemsList;
        private HtmlSpan expandHandle;
        private HtmlDiv template;

        #endregion

        #region Constructors

        public RadPanelBarItem()
            : base()
        {
            InitializePanelBarItemLocator();
        }

        public RadPanelBarItem(Element element)
            : base(element)
        {
            InitializePanelBarItemLocator();
        }

        #endregion

        #region Overrides

        public override IFindExpression LocatorExpression
        {
            get { return expressionList; }
        }
        #endregion

        #region Public members

        public bool HasChildren
        {
            get
            {
                // Goes through Items, so the first call triggers the DOM search and fills the
                // cache.
                return Items.Count > 0;
            }
        }

        public IList<RadPanelBarItem> Items
        {
            get
            {
                if (itemsList == null)
                {
                    // Collects RadPanelBarItem matches nested at any depth, not only direct
                    // children. The first match is removed before caching, and HasChildren counts
                    // whatever remains. AssignElement clears this cache.
                    itemsList =
                        new List<RadPanelBarItem>(Find.AllControls<RadPanelBarItem>());
                    itemsList.RemoveAt(0);
                }

                return itemsList;
            }
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            if (ValidateControl())
            {
                itemsList = null;
                panelBarId = Parent<RadPanelBar>().ClientId;
                Element textElement = Find.ByAttributes("class=~rpText");
                // itemText is null when no element with a class containing rpText is found below
                // the item.
                itemText = textElement != null ? textElement.GetPreservedInnerText(true) : null;

                linkElement = Find.ByAttributes("class=~rpLink").As<HtmlAnchor>();
                expandHandle = Find.ByAttributes<HtmlSpan>("class=~rpExpandHandle");
                
            }
        }

        #endregion

        #region Private members

        private void InitializePanelBarItemLocator()
        {
            // An item is an li whose class contains rpItem. It is further constrained through
            // AddHierarchyConstraint by an anchor expression for class rpLink at hierarchy offset
            // 1.
            HtmlFindExpression findItem = new HtmlFindExpression(new string[] { "class=~rpItem", "tagname=li" });
            HtmlFindExpression findLink = new HtmlFindExpression(new string[] { "class=~rpLink", "tagname=a" });
            findItem.AddHierarchyConstraint(new HierarchyConstraint(findLink, 1));

            expressionList = findItem;
        }

        #endregion
    }    
    #endregion
}
