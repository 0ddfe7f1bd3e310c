using System.Globalization;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Wraps calls to the RadSearchBox Search Context DropDown in the browser.
    /// Inherits from HtmlContainerControl
    /// </summary>
    public class RadSearchBoxContextDropDown : HtmlContainerControl
    {
        #region Fields

        private HtmlFindExpression expressionList;

        #endregion // Fields

        #region Constructors

        /// <summary>
        ///  Wraps calls to the RadSearchBox Search Context DropDown in the browser.
        ///  Inherits from HtmlContainerControl
        /// </summary>
        public RadSearchBoxContextDropDown(Element element) : base(element) 
        {
            InitializeSearchBoxContextDropDownLocator();
        }
        
        /// <summary>
        /// Empty constructor
        /// </summary>
        public RadSearchBoxContextDropDown()
        {
            InitializeSearchBoxContextDropDownLocator();
        }

        #endregion // Constructors

        #region Members

        /// <summary>
        /// Method used internally by WebAii controls
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get { return expressionList; }
        }

        public override string ClientSideLocator
        {
            get
            {
                // The pager has no client object of its own; it is reached through the search
                // context of the parent RadSearchBox, so this only resolves when the element sits
                // inside a RadSearchBox with an ID.
                return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                                     "$find('{0}')._searchContext._dropDown", Parent<RadSearchBox>().ID);
            }
        }

        /// <summary>
        /// Picks the item by its zero-based position among the list items; an index outside the
        /// list makes the indexer throw rather than select anything.
        /// </summary>
        public void SelectItem(int index)
        {
            HtmlControl item = Find.ByAttributes("class=~rsbList").As<HtmlUnorderedList>().Find.AllByAttributes("class=~rsbListItem")[index].As<HtmlListItem>();

            // The item is hovered before it is clicked so the list sees the same mouse sequence a
            // user would make.
            item.MouseHover();
            item.MouseClick();
        }
        #endregion // Members

        #region Overridden methods

        /// <summary>
        /// When overridden in a derived class, assigns an existing <see cref="Element"/> to the control.
        /// </summary>
        /// <param name="e">The <see cref="Element"/> to assign.</param>
        ///<remarks>
        /// <strong>NOTE:</strong>
        /// This API is meant to be used by the framework and it should not be
        /// used explicitly in your code.
        /// </remarks>
        public override void AssignElement(Element e)
        {
            // Unlike RadSearchBox, this override keeps no state of its own, so it only checks that
            // the element matches the locator.
            base.AssignElement(e);
            ValidateControl();
        }
        #endregion // Overridden methods

        #region Extension Methods
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }
        #endregion //Extension Methods

        #region Helpers

        private void InitializeSearchBoxContextDropDownLocator()
        {
            // Matches a div whose class contains contextDropDown; RadSearchBoxDropDown excludes
            // this same class so the two wrappers never match the same popup.
            this.expressionList = new HtmlFindExpression(new string[]{"class=~contextDropDown", "TagName=div"});
        }
        #endregion //Helpers
    }
}
