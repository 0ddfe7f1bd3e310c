using System;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>
    /// Control class for the filtering row. Exposes methods for filtering operations.
    /// </summary>
    public class RadGridFilterItemHtmlControl : HtmlTableRow
    {
        #region Locator
        /// <summary>
        /// Gets the find parameters used to find the header element.
        /// </summary>
        public override FindParam Locator
        {
            get { return filterLocator; }
        }
        #endregion

        #region Ctors (2)

        /// <summary>
        /// Initializes a new instance of the <see cref="RadGridFilterItemHtmlControl"/> class.
        /// </summary>
        public RadGridFilterItemHtmlControl()
        {
            InitializeFilterItemLocator();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RadGridFilterItemHtmlControl"/> class.
        /// </summary>
        /// <param name="element">Element underlying this custom control.</param>
        public RadGridFilterItemHtmlControl(Element element)
            : base(element)
        {
            InitializeFilterItemLocator();
        }

        #endregion
        #region Methods
        /// <summary>
        /// Stores the given element in the Element field.
        /// </summary>
        public override void AssignElement(Element elem)
        {
            base.AssignElement(elem);
            // The element is assigned first so validation sees it; on failure AssignFailed is told
            // and the exception is rethrown unchanged to the caller.
            try
            {
                ValidateControl();
            }
            catch (Exception ex)
            {
                AssignFailed(ex);
                throw;
            }
        }

        /// <summary>
        /// Opens the filtering menu.
        /// </summary>
        /// <param name="columnIndex">The index of the column to filter upon.</param>
        public void FilterMenuPopup(int columnIndex)
        {
            // Cells[columnIndex] is read before any check, so an index outside the row's cells
            // fails on the indexer rather than with the message below.
            Element element = Cells[columnIndex].Find.ByAttributes("class=rgFilter");

            if (element == null)
                throw new InvalidOperationException(string.Concat("Filtering button for column index '", columnIndex,"' is not available!"));

            // Only submit and button inputs are clicked; any other element type carrying the
            // rgFilter class is left alone and the method returns without error or click.
            switch (element.InputElementType)
            {
                case InputElementType.Submit:
                    element.As<HtmlInputSubmit>().Click();
                    break;
                case InputElementType.Button:
                    element.As<HtmlInputButton>().Click();
                    break;
            }
        }

        #endregion
        #region Helpers
        private void InitializeFilterItemLocator()
        {
            // "=~" makes this a partial match on the class attribute, so a row whose class merely
            // contains GridFilterRow_ (skin suffixes included) is found.
            filterLocator = new FindParam("class=~GridFilterRow_");
            filterLocator.TagName = "tr";
        }
        #endregion
        #region Private fields
        private FindParam filterLocator;
        #endregion
    }
}
