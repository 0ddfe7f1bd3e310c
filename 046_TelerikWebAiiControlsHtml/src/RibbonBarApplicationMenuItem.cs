namespace Telerik.WebAii.Controls.Html
{
    using System;
    using System.Linq;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Design;
    using System.Collections.Generic;

    /// <summary>
    /// This is the RibbonBarApplicationMenuItem class
    /// </summary>
    public class RibbonBarApplicationMenuItem : HtmlContainerControl
    {

        #region private members

        private HtmlFindExpression expressionList;
        private string ribbonID;
        private IList<RibbonBarApplicationMenuItem> itemsList;
        #endregion

        #region constructors
        /// <summary>
        /// Constructor to initialize this control in specific element object. Call this constructor to initialize this control
        /// with the Find methods.
        /// </summary>
        /// <param name="element">Reference to element object</param>
        public RibbonBarApplicationMenuItem(Element element)
            : base(element)
        {
            // Initialize this class search expression
            InitializeRibbonBarApplicationMenuItemLocator();
        }
        /// <summary>
        /// Call this construtor if you want to use this Telerik.WebAii.Controls.Html.RibbonBarApplicationMenuItem class outside the
        /// Page.Initialize() call of your page object model.
        /// </summary>
        public RibbonBarApplicationMenuItem()
            : base()
        {
            // Initialize this class search expression
            InitializeRibbonBarApplicationMenuItemLocator();
        }
        #endregion
        #region properties
        #region ClientSideLocator
        /// <summary>
        /// Gets the client-side ClientSideLocator value or direct to the client-side control.
        /// </summary>
        public override string ClientSideLocator
        {
            get
            {
                // A parent div with the "rrbPopup rrbMenu" classes marks a second-level item,
                // which is addressed through its parent item's index and then its own index.
                if (this.Parent<HtmlDiv>().CssClass.Contains("rrbPopup rrbMenu"))
                {
                    // The sibling tag indexes serve as item indexes, so they must match the client
                    // item order; for example, the third li under the second parent gives
                    // getItem(1).get_items().getItem(2).
                    return string.Format("$find('{0}').get_applicationMenu().get_items().getItem({1}).get_items().getItem({2})", ribbonID, this.Parent<RibbonBarApplicationMenuItem>().BaseElement.AbsoluteSiblingTagIndex, this.BaseElement.AbsoluteSiblingTagIndex);
                }
                return string.Format("$find('{0}').get_applicationMenu().get_items().getItem({1})", ribbonID, this.BaseElement.AbsoluteSiblingTagIndex);
            }
        }
        #endregion


        #region HasChildren
        /// <summary>
        /// Gets the client-side HasChildren value.
        /// </summary>
        public bool HasChildren
        {
            get
            {
                return Items.Any() ? true : false;
            }
        }
        #endregion
        #region Items
        /// <summary>
        /// Gets the Element Items
        /// </summary>
        public IList<RibbonBarApplicationMenuItem> Items
        {
            get
            {
                if (itemsList == null)
                {
                    // The first match is removed because this search also returns the current item
                    // itself; this assumes the first match is always that item.
                    itemsList = new List<RibbonBarApplicationMenuItem>(Find.AllControls<RibbonBarApplicationMenuItem>());
                    itemsList.RemoveAt(0);
                }
                return itemsList;
            }
        }
        #endregion
        #region Text
        /// <summary>
        /// Gets the client-side Text value or set the Text value.
        /// </summary>
        public string Text
        {
            get
            {
                return CallMethod<string>("get_text()");
            }
            set
            {
                // Backslashes are escaped before quotes so the text survives inside the
                // single-quoted script literal.
                CallMethod<string>(string.Format("set_text('{0}')", value == null ? null : value.Replace("\\", "\\\\").Replace("'", "\\'")));
            }
        }
        #endregion
        #region Enabled
        /// <summary>
        /// Gets the client-side Enabled value or set the Enabled value.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return CallMethod<bool>("get_enabled()");
            }
            set
            {
                this.CallMethod<string>(string.Format("set_enabled({0})", value.ToString().ToLower()));
            }
        }
        #endregion
        #region Index
        /// <summary>
        /// Gets the client-side Index value.
        /// </summary>
        public int Index
        {
            get
            {
                return CallMethod<int>("get_index()");
            }
        }
        #endregion
        #region ImageUrl
        /// <summary>
        /// Gets the client-side ImageUrl value.
        /// </summary>
        public string ImageUrl
        {
            get
            {
                return CallMethod<string>("get_imageUrl()");
            }
        }
        #endregion
        #region Level
        /// <summary>
        /// Gets the client-side Level value.
        /// </summary>
        public int Level
        {
            get
            {
                return CallMethod<int>("get_level()");
            }
        }
        #endregion
        #endregion
        #region overridden methods

        #region LocatorExpression
        /// <summary>
        /// Gets the LocatorExpression value.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get { return expressionList; }
        }
        #endregion
        #region AssignElement
        /// <summary>
        /// Finds the RibbonBarApplicationMenuItem using the applied FindExpression.
        /// </summary>
        /// <param name="e">Element <paramref name="e"/></param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            if (this.ValidateControl())
            {
                itemsList = null;
                // The ribbon id is looked up from the enclosing form each time an element is
                // assigned; the item cache is cleared at the same point.
                HtmlDiv ribbonBarDiv = this.Parent<HtmlForm>().Find.ByAttributes("class=~RadRibbonBar RadRibbonBar").As<HtmlDiv>();
                ribbonID = ribbonBarDiv.ID;
            }
        }
        #endregion
        #region ControlAssert()
        /// <summary>
        /// Creates an instance of RadControlAssert class.
        /// </summary>
        /// <returns>RadControlAssert</returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }
        #endregion
        #endregion
        #region methods

        #region FindItemByText
        public RibbonBarApplicationMenuItem FindItemByText(string itemText)
        {
            return this.FindItem(delegate(RibbonBarApplicationMenuItem item) { return item.Text == itemText; });
        }
        #endregion
        #region FindItem
        public RibbonBarApplicationMenuItem FindItem(System.Predicate<RibbonBarApplicationMenuItem> predicate)
        {
            // The application menu that holds this item initializes its items before the search.
            this.Parent<RibbonBarApplicationMenu>().InitializeItems();
            return this.Find.ByCustom<RibbonBarApplicationMenuItem>(predicate);
        }


        #endregion
        #endregion
        private void InitializeRibbonBarApplicationMenuItemLocator()
        {

            HtmlFindExpression li = new HtmlFindExpression(
                "class=~rrbMenuItem",
                "tagname=li"
                );
            HtmlFindExpression span = new HtmlFindExpression(
                "class=rrbMIInner",
                "tagname=span"
            );

            li.AddHierarchyConstraint(
                new HierarchyConstraint(
                    span,
                    1
                )
            );

            this.expressionList = li;
        }
    }

}
