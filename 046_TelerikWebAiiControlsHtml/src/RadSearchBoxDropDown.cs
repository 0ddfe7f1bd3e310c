using System.Globalization;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Wraps calls to the RadSearchBox DropDown in the browser.
    /// Inherits from HtmlContainerControl
    /// </summary>
    public class RadSearchBoxDropDown : HtmlContainerControl
    {
        #region Fields

        private HtmlFindExpression expressionList;

        /// <summary>
        /// Declared but not assigned anywhere in this class.
        /// </summary>
        private HtmlInputControl SearchInput;
        #endregion // Fields

        #region Constructors

        /// <summary>
        ///  Wraps calls to the RadSearchBox DropDown in the browser.
        ///  Inherits from HtmlContainerControl
        /// </summary>
        public RadSearchBoxDropDown(Element element)
            : base(element) 
        {
            InitializeSearchBoxDropDownLocator();
        }
        
        /// <summary>
        /// Empty constructor
        /// </summary>
        public RadSearchBoxDropDown()
        {
            InitializeSearchBoxDropDownLocator();
        }

        #endregion // Constructors

        #region Members

        /// <summary>
        /// Method used internally by WebAii controls
        /// </summary>
        public override IFindExpression LocatorExpression 
        {
            get { return this.expressionList; }
        }

        public override string ClientSideLocator
        {
            get
            {
                // Like the context drop-down, this has no client object of its own and resolves
                // through the parent RadSearchBox's ID.
                return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                                     "$find('{0}')._dropDown", Parent<RadSearchBox>().ID);
            }
        }

        public void SelectItem(int index)
        {
            // Zero-based index into the suggestion items; an out-of-range index throws from the
            // indexer.
            HtmlControl item = Find.ByAttributes("class=~rsbList").As<HtmlUnorderedList>().Find.AllByAttributes("class=~rsbListItem")[index].As<HtmlListItem>();
            
            // Hover before click, matching the user mouse sequence.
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

        private void InitializeSearchBoxDropDownLocator()
        {
            // Both popup kinds share the rsbPopup class; excluding contextDropDown keeps this
            // locator from matching the search context popup.
            HtmlFindExpression ex = new HtmlFindExpression(new string[] { 
                                          "class=!contextDropDown",
                                          "class=~rsbPopup rsbPopup",
                                          "TagName=div"});

            this.expressionList = ex;
        }
        #endregion //Helpers

    }
}
