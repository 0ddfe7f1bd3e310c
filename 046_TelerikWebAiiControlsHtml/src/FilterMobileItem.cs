namespace Telerik.WebAii.Controls.Html
{
    using System;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Exceptions;
    using ArtOfTest.WebAii.Win32.Dialogs;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Execution;

    /// <summary>
    /// This is the Telerik.WebAii.Controls.Html.FilterMobileItem class
    /// </summary>
    public class FilterMobileItem : HtmlTableCell
    {
        private HtmlFindExpression filterLocator;
        private Element filterButton;
        private Element columnOptionsButton;

        /// <summary>
        /// Call this construtor if you want to use this Telerik.WebAii.Controls.Html.FilterMobileItem outside the
        /// Controls.Initialize() call of your page object model.
        /// </summary>
        public FilterMobileItem()
            : base()
        {
            // Initialize this class search expression
            InitializeMobileFilterItemLocator();
        }

        /// <summary>
        /// Constructor to initialize this control in specific element object. Call this constructor to initialize this control
        /// with the Find methods.
        /// </summary>
        /// <param name="element">Reference to element object</param>
        public FilterMobileItem(Element element) : base(element)
        {
            // Initialize this class search expression
            InitializeMobileFilterItemLocator();
        }

        /// <summary>
        /// Gets the LocatorExpression value.
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get { return filterLocator; }
        }

        /// <summary>
        /// Finds the filter using the applied FindExpression.
        /// </summary>
        /// <param name="e">Element <paramref name="e"/></param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            try
            {
                if (this.ValidateControl())
                {
                    // Both lookups run only when validation succeeds; a failed lookup leaves the
                    // field null.
                    this.filterButton = this.Find.ByAttributes("class=~rgFilter");
                    this.columnOptionsButton = this.Find.ByAttributes("class=~rgOptions");
                }
            }
            catch (Exception ex)
            {
                AssignFailed(ex);
                throw;
            }

        }
        /// <summary>
        /// The column name is used only in the error message; the button is searched within this
        /// header cell alone. This search needs a class that ends with "rgFilter", which is
        /// stricter than the contains test in AssignElement.
        /// </summary>
        public void FilterMobileMenuPopup(string columnName)
        {
            HtmlButton filterButton = this.Find.ByCustom(delegate(Element button) { return button.CssClassAttributeValue.EndsWith("rgFilter"); }).As<HtmlButton>();
            if (filterButton == null)
            {
                throw new InvalidOperationException("Filtering button for column name '" + columnName + "' is not available!");
            }
            filterButton.MouseClick();
        }
        /// <summary>
        /// Opens the column options menu of this header cell; columnName only feeds the exception
        /// text.
        /// </summary>
        public void ColumnsOptionsMenu(string columnName)
        {
            HtmlButton columnsOptionsButton = this.Find.ByCustom(delegate(Element button) { return button.CssClassAttributeValue.Contains("rgOptions"); }).As<HtmlButton>();
            if (columnsOptionsButton == null)
            {
                throw new InvalidOperationException("Filtering button for column name '" + columnName + "' is not available!");
            }
            columnsOptionsButton.MouseClick();
        }

        private void InitializeMobileFilterItemLocator()
        {
            // Matches any th whose class contains "rgHeader".
            filterLocator = new HtmlFindExpression(
                "class=~rgHeader",
                "tagname=th"
                );
        }
    }
}
