namespace Telerik.Web.UI.Translators.RadGrid
{
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;
    using System;
    using ArtOfTest.WebAii.Controls;

    /// <summary>
    /// Grid Edit Form class. Can be invoked when the GridModel instance is in EditForm mode.
    /// </summary>
    public class RadGridEditFormHtmlControl : HtmlDiv
    {
        /// <summary>
        /// Edit Form locator value.
        /// </summary>
        private FindParam editFormLocator;

        /// <summary>
        /// Initializes a new instance of the <see cref="RadGridEditFormHtmlControl"/> class.
        /// </summary>
        public RadGridEditFormHtmlControl() : base()
        {
            // Both constructors set the locator, so the Locator property never returns null.
            this.InitializeEditFormLocator();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RadGridEditFormHtmlControl"/> class.
        /// </summary>
        /// <param name="element">Element represents a UI element in the application.</param>
        public RadGridEditFormHtmlControl(Element element) : base(element)
        {
            this.InitializeEditFormLocator();
        }

        /// <summary>
        /// Gets the default HtmlDiv locator.
        /// </summary>
        public override FindParam Locator
        {
            get
            {
                return this.editFormLocator;
            }
        }

        /// <summary>
        /// Perform handle assignment.
        /// </summary>
        /// <param name="e">Element represents a UI element in the application.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            try
            {
                // The result of ValidateControl is ignored; only an exception from it causes a
                // failure.
                this.ValidateControl();
            }
            catch (Exception ex)
            {
                // Failure is reported to the base class and the same exception is rethrown.
                AssignFailed(ex);
                throw;
            }
        }

        /// <summary>
        /// Performs an update or cancel of the edited item.
        /// </summary>
        /// <param name="action">GridUpdateCancelActionType - specifies the action type.</param>
        public void UpdateCancelEditedItem(GridUpdateCancelActionType action)
        {
            string btnId = (action == GridUpdateCancelActionType.Update) ? "_UpdateButton" : "_CancelButton";

            // The button is found by id suffix within this edit form, not anywhere else in the
            // grid.
            Element actionButton = this.Find.ByCustom<Element>(btn => btn.IdAttributeValue.EndsWith(btnId, StringComparison.Ordinal));

            if (actionButton == null)
            {
                throw new InvalidOperationException("The built-in 'Update' or 'Cancel' button cannot be located!");
            }

            RadGridDataCellHtmlControl.ActionButtonClick(actionButton);

            // This assumes the form sits inside a table; the table is refreshed because update or
            // cancel replaces the form markup.
            this.Parent<HtmlTable>().Refresh();
        }

        /// <summary>
        /// Initializes the default locator.
        /// </summary>
        private void InitializeEditFormLocator()
        {
            // This matches div elements whose class contains "GridEditForm_".
            this.editFormLocator = new FindParam(new string[] { "class=~GridEditForm_" });

            this.editFormLocator.TagName = "div";
        }
    }
}
