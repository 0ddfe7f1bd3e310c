namespace Telerik.WebAii.Controls.Html
{
    using System;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Design;
    using System.Collections.Generic;

    /// <summary>
    /// This is the Telerik.WebAii.Controls.Html.RibbonBarApplicationMenu class
    /// </summary>
    public class RibbonBarApplicationMenu : HtmlContainerControl
    {

        #region private members

        private HtmlFindExpression expressionList;
        private IList<RibbonBarApplicationMenuItem> items;
        private string ribbonID;
        #endregion

        #region constructors
        /// <summary>
        /// Constructor to initialize this control in specific element object. Call this constructor to initialize this control
        /// with the Find methods.
        /// </summary>
        /// <param name="element">Reference to element object</param>
        public RibbonBarApplicationMenu(Element element)
            : base(element)
        {
            // Initialize this class search expression
            InitializeRibbonBarApplicationMenuLocator();
        }

        /// <summary>
        /// Call this construct if you want to use this class outside the
        /// Page.Initialize() call of your page object model.
        /// </summary>
        public RibbonBarApplicationMenu()
            : base()
        {
            // Initialize this class search expression
            InitializeRibbonBarApplicationMenuLocator();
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
                // The menu has no client id of its own; it is reached through the owning ribbon's
                // get_applicationMenu(), which needs ribbonID to have been set in AssignElement.
                return string.Format("$find('{0}').get_applicationMenu()", ribbonID);
            }
        }
        #endregion
        #endregion
        #region methods

        #region Show
        /// <summary>
        /// Shows RibbonBar Application Menu element.
        /// Equivalent to RibbonBarApplicationMenu.show()
        /// </summary>
        public void Show()
        {
            this.CallMethod("show()");
        }
        #endregion
        #region Hide
        /// <summary>
        /// Hides RibbonBar Application Menu element.
        /// Equivalent to RibbonBarApplicationMenu.hide()
        /// </summary>
        public void Hide()
        {
            this.CallMethod("hide()");
        }
        #endregion
        #region Toggle
        /// <summary>
        /// Toggles RibbonBar Application Menu element.
        /// Equivalent to RibbonBarApplicationMenu.toggle()
        /// </summary>
        public void Toggle()
        {
            this.CallMethod("toggle()");
        }
        #endregion
        #region ApplicationMenuTabText
        /// <summary>
        /// Gets/Sets the text of the RibbonBarApplicationMenu tab.
        /// </summary>
        public string ApplicationMenuTabText
        {
            get
            {
                return this.CallMethod<string>("get_text()");
            }
            set
            {
                // Backslashes are escaped before quotes, so that the backslashes added for the
                // quotes are not escaped again; for example, a'b becomes a\'b inside the quoted
                // script string.
                this.CallMethod<string>(string.Format("set_text('{0}')", value == null ? null : value.Replace("\\", "\\\\").Replace("'", "\\'")));
            }
        }
        #endregion
        #region Opened
        /// <summary>
        /// Gets the visibility feature of the menu element
        /// </summary>
        public bool Opened
        {
            get
            {
                // Open state is read from the display style of the grandparent div, not from the
                // client object.
                return this.Parent<HtmlDiv>().Parent<HtmlDiv>().Styles.Get("DISPLAY") != "none" ? true : false;
            }
        }
        #endregion
        #region Items
        /// <summary>
        /// Gets the menu items.
        /// </summary>
        public IList<RibbonBarApplicationMenuItem> Items
        {
            get
            {
                if (items == null)
                {
                    // Calls get_items() on the client before the DOM search and caches the result;
                    // the cache is never cleared in this class.
                    InitializeItems();
                    items = new List<RibbonBarApplicationMenuItem>(Find.AllControls<RibbonBarApplicationMenuItem>());
                }
                return items;
            }
        }
        #endregion
        #region ItemsCount
        /// <summary>
        /// Gets items count of the RibbonBarApplicationMenu.
        /// </summary>
        public int ItemsCount
        {
            get
            {
                return this.Items.Count;
            }
        }
        #endregion
        #region InitializeItems
        /// <summary>
        /// Initializes the Application Menu child items.
        /// </summary>
        public void InitializeItems()
        {
            this.CallMethod("get_items()");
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
        /// Finds the RibbonBarApplicationMenu using the applied FindExpression.
        /// </summary>
        /// <param name="e">Element <paramref name="e"/></param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            if (this.ValidateControl())
            {
                // Looks for the ribbon div within the enclosing form; if none is found, As returns
                // null and reading ID throws.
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
        private void InitializeRibbonBarApplicationMenuLocator()
        {

            HtmlFindExpression divAppMenu = new HtmlFindExpression(
                "class=~rrbMenu rrbApplicationMenu",
                "tagname=div"
                );
            HtmlFindExpression ulMenuGroup = new HtmlFindExpression(
                "class=~rrbMenuGroup",
                "tagname=ul"
                );

            // The menu div must contain a ul with class containing "rrbMenuGroup" at hierarchy
            // depth 1.
            divAppMenu.AddHierarchyConstraint(
                new HierarchyConstraint(
                    ulMenuGroup,
                    1
                )
            );


            this.expressionList = divAppMenu;
        }
    }

}
