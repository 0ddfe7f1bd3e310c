namespace Telerik.WebAii.Controls.Html
{
    using System;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;

    /// <summary>
    /// This class provides Filtering Item functionality for the RadGrid control.
    /// </summary>
    public class GridFilterItem : HtmlTableRow
    {
        //Private Members
        private HtmlFindExpression filterLocator;

        /// <summary>
        /// Instantializes a new instance of this class. This constructor
        /// is usually not called explicity by users. It will be called when you
        /// call a .As(...) convertor method, or by the Actions class when you call
        /// Project.Dom.Locate or Project.DomNavigate methods.
        /// </summary>
        public GridFilterItem()
        {
            this.InitializeFilterItemLocator();
        }

        /// <summary>
        /// Instantializes a new instance of this class with the LocatorExpression property of the Control class
        /// over the given Element instance. 
        /// <param name="element">Element instance to use.</param>
        /// </summary>
        public GridFilterItem(Element element)
            : base(element)
        {
            this.InitializeFilterItemLocator();
        }

        /// <summary>
        /// The Find expression to use when locating the dom element that corresponds to 
        /// this Column Filter class instance
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get
            {
                return this.filterLocator;
            }
        }

        /// <summary>
        /// Assigns the given Element instance to this GridFilterItem invalidating the Gettee
        /// (calls base and populates all common properties).
        /// <param name="e">Element instance to use.</param>
        /// </summary>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            try
            {
                this.ValidateControl();
            }
            catch (Exception exc)
            {
                AssignFailed(exc);
                throw;
            }
        }

        /// <summary>
        /// Open the filtering popup menu in the DataItem.
        /// </summary>
        /// <param name="columnName">Column name that filter menu popup should be opened.</param>
        public void FilterMenuPopup(string columnName)
        {
            // Both attributes are partial matches, so a column name that is a prefix of another
            // column's name can match that other column's button.
            Element filterButton = this.Find.ByAttributes("class=~rgFilter", "id=~Filter_" + columnName);

            if (filterButton == null)
            {
                throw new InvalidOperationException("Filtering button for column name '" + columnName + "' is not available!");
            }
            else if (CommonHelper.GetControl(filterButton) == null)
            {
                // When there is no control wrapper, fall back to a real mouse click on the
                // element.
                filterButton.As<HtmlButton>().MouseClick();
            }
            else
            {
                CommonHelper.GetControl(filterButton).Click();
            }
        }

        private void InitializeFilterItemLocator()
        {
            // Initialize findExpression.
            this.filterLocator = new HtmlFindExpression("class=~rgFilterRow", "tagname=tr");
        }
    }
}
