namespace Telerik.WebAii.Controls.Html
{
    using System;
    using System.Collections.Generic;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Design;

    /// <summary>
    /// This is the Telerik.WebAii.Controls.Html.BasePanelBar class.
    /// </summary>
    public class BasePanelBar : HtmlContainerControl
    {
        // Private members
        private HtmlFindExpression expressionList;
        /// <summary>
        /// Set from the element's id attribute in AssignElement; until then it is null, so
        /// ClientSideLocator yields $find('').
        /// </summary>
        private string clientId;
        private IList<BasePanelBarItem> allItems;
        private IList<BasePanelBarItem> rootItems;

        #region Constructors

        /// <summary>
        /// Constructor to initialize this control in specific element object. Call this constructor to initialize this control
        /// with the Find methods.
        /// </summary>
        /// <param name="element">Reference to element object</param>
        public BasePanelBar(Element element)
            : base(element)
        {
            // Initialize this class search expression
            InitializePanelBarLocator();
        }

        /// <summary>
        /// Call this construtor if you want to use Telerik.WebAii.Controls.Html.BasePanelBar outside the
        /// Controls.Initialize() call of your page object model.
        /// </summary>
        public BasePanelBar()
            : base()
        {
            // Initialize this class search expression
            InitializePanelBarLocator();
        }

        #endregion

        #region LocatorExpression
        #region ClientSideLocator
        /// <summary>
        /// Gets the client-side ClientSideLocator value or direct to the client-side control.
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                return string.Format("$find('{0}')", this.ClientId);
            }
        }

        /// <summary>
        /// Gets the LocatorExpression value.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get { return expressionList; }
        }
        #endregion

        public string ClientId
        {
            get { return clientId; }
        }

        #region FullExpandedItem
        /// <summary>
        /// Gets the client-side FullExpandedItem value.
        /// </summary>
        public bool FullExpandedItem
        {
            get { return CallMethod<bool>("get_fullExpandedItem()"); }
        }
        #endregion

        #region SingleExpandedItem
        /// <summary>
        /// Gets the client-side SingleExpandedItem value.
        /// </summary>
        public bool SingleExpandedItem
        {
            get { return CallMethod<bool>("get_singleExpandedItem()"); }
        }
        #endregion

        #region Enabled
        /// <summary>
        /// Gets the client-side Enabled value.
        /// </summary>
        public bool Enabled
        {
            get{ return CallMethod<bool>("get_enabled()"); }
        }
        #endregion

        #region RenderMode
        /// <summary>
        /// Gets the client-side RenderMode value.
        /// </summary>
        public RenderMode RenderMode
        {
            get
            {
                try
                {
                    // The client-side _renderMode number maps as follows: 1 Classic, 2
                    // Lightweight, 3 Native, 4 Mobile; any other number gives Classic.
                    int number = CallMethod<int>("_renderMode");
                    RenderMode renderMode = RenderMode.Classic;
                    switch (number)
                    {
                        case 1: return RenderMode.Classic;
                        case 2: return RenderMode.Lightweight;
                        case 3: return RenderMode.Native;
                        case 4: return RenderMode.Mobile;
                        default: return renderMode;
                    }
                }
                catch (Exception e)
                {
                    // Only a failed script command falls back to Classic; every other exception is
                    // rethrown.
                    if (e.GetType().Equals(typeof(ArtOfTest.WebAii.Exceptions.ExecuteCommandException)))
                    {
                        return RenderMode.Classic;
                    }
                    else
                        throw e;
                };
            }

        }
        #endregion

        #region Items
        /// <summary>
        ///  Returns the PanelBar items belonging to the current PanelBar.
        /// </summary>
        /// <returns>Returns the root items</returns>
        public IList<BasePanelBarItem> RootItems
        {
            get
            {
                if (rootItems == null)
                {
                    // Cached after the first read; level 0 selects the top-level items.
                    rootItems = FindItemsByLevel(0);
                }
                return rootItems;
            }
        }
        public IList<BasePanelBarItem> AllItems
        {
            get
            {
                if (this.allItems == null)
                {
                    // Asks the client for its items before searching the DOM, so the item elements
                    // can be located; the result is cached until AssignElement resets it.
                    InitializeItems();
                    this.allItems = new List<BasePanelBarItem>(Find.AllControls<BasePanelBarItem>());
                }
                return this.allItems;
            }
        }
        public BasePanelBarItem FindItemByText(string itemText)
        {
            return this.FindItem(delegate(BasePanelBarItem item) { return item.Text == itemText; });
        }

        public BasePanelBarItem FindItemByValue(string itemValue)
        {
            return this.FindItem(delegate(BasePanelBarItem item) { return item.ItemValue == itemValue; });
        }
        public BasePanelBarItem FindItem(System.Predicate<BasePanelBarItem> predicate)
        {
            // Every search first calls get_allItems() on the client; the search returns null when
            // nothing matches.
            this.InitializeItems();
            return this.Find.ByCustom<BasePanelBarItem>(predicate);
        }
        public IList<BasePanelBarItem> FindItemsByLevel(int level)
        {
            return FindItems(delegate(BasePanelBarItem item) { return item.Level == level; });
        }
        public IList<BasePanelBarItem> FindItems(System.Predicate<BasePanelBarItem> predicate)
        {
            this.InitializeItems();
            // Returns an empty list when no item matches.
            return new List<BasePanelBarItem>(this.Find.AllByCustom<BasePanelBarItem>(predicate));
        }
        #endregion

        #region Methods FOR CLIENT-SIDE USAGE
        /// <summary>
        /// Calls the Js enabled method.
        /// </summary>
        public void Enable()
        {
            CallMethod("enable()");
        }

        /// <summary>
        /// Calls the Js disable method.
        /// </summary>
        public void Disable()
        {
            CallMethod("disable()");
        }

        /// <summary>
        /// Calls the Js enableEvents method.
        /// </summary>
        public void EnableEvents()
        {
            CallMethod("enableEvents()");
        }

        /// <summary>
        /// Calls the Js disableEvents method.
        /// </summary>
        public void DisableEvents()
        {
            CallMethod("disableEvents()");
        }
        #endregion

        #region ControlAssert()
        /// <summary>
        /// Creates an instance of the RadControlAssert class for the current panel bar control.
        /// </summary>
        /// <returns>RadControlAssert</returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }
        #endregion

        /// <summary>
        /// Finds the panel bar using the applied FindExpression.
        /// </summary>
        /// <param name="e">Element <paramref name="e"/></param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            if (this.ValidateControl())
            {
                // Cached item lists are dropped when a new element is assigned, so they are
                // rebuilt against it.
                allItems = null;
                rootItems = null;
                clientId = e.IdAttributeValue;
            }
        }
        public void InitializeItems()
        {
            CallMethod("get_allItems()");
        }
        private void InitializePanelBarLocator()
        {
            expressionList = new HtmlFindExpression(
                "class=~RadPanelBar RadPanelBar",
                "TagName=div"
            );
        }
    #endregion
    }
}
