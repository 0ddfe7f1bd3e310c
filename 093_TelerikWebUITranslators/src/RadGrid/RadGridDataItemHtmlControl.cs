using System;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>
    /// Html control class for Telerik RadGrid GridDataItem type.
    /// </summary>
    public class RadGridDataItemHtmlControl : HtmlTableRow
    {
        #region Private fields

        private int itemIndex;
        private ArtOfTest.WebAii.ObjectModel.FindParam gridItemLocator;
        private Element expandCollapseButton;
        private string gridId;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for RadGridDataItemHtmlControl
        /// </summary>
        public RadGridDataItemHtmlControl()
        {
            InitializeGridItemLocator();
        }

        /// <summary>
        /// Constructor for RadGridDataItemHtmlControl
        /// </summary>
        public RadGridDataItemHtmlControl(Element element)
            : base(element)
        {
            InitializeGridItemLocator();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the FindParam used to locate the control.
        /// </summary>
        public override FindParam Locator
        {
            // Returns the same FindParam built in the constructor, so every instance locates rows
            // by class and tbody parent rather than by ID.
            get { return gridItemLocator; }
        }

        /// <summary>
        /// Gets the clientside reference for the current element.
        /// </summary>
        public override string ClientSideLocator
        {
            // $find(...).get_dataItems()[n] is built from the parent table's ID and itemIndex, so
            // it is only right after AssignElement has parsed the index from the row ID; before
            // that the index is 0.
            get { return string.Format("$find('{0}').get_dataItems()[{1}]", this.Parent<HtmlTable>().ID, itemIndex); }
            //{0} => the grid's (parent html table's) id
            //{1} => this data item index in all data items within this grid
        }

        /// <summary>
        /// Determines whether the current grid item can be expanded.
        /// </summary>
        public bool CanExpand
        {
            get
            {
                return expandCollapseButton != null;
            }
        }

        /// <summary>
        /// Determines whether the current grid item can be selected.
        /// </summary>
        public bool CanSelect
        {
            get
            {
                // The script result comes back as a string; an empty result counts as not
                // selectable, while any non-empty value other than "true" or "false" makes
                // bool.Parse throw.
                string canSelect = this.OwnerBrowser.Actions.InvokeScript(string.Format(@"$find(""{0}"").ClientSettings.Selecting.AllowRowSelect", gridId));
                return !string.IsNullOrEmpty(canSelect) && bool.Parse(canSelect);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the grid item is expanded.
        /// </summary>
        public bool Expanded
        {
            get
            {
                // Only the exact class "rgCollapse" counts as expanded; a button with any extra
                // class name reads as collapsed.
                return this.CanExpand && expandCollapseButton.GetAttributeValueOrEmpty("class").Equals("rgCollapse");
            }
        }

        /// <summary>
        /// Determines whether the current grid item is visible.
        /// </summary>
        public bool Visible
        {
            get { return this.IsVisible(); }
        }

        /// <summary>
        /// Gets the id of the current grid item.
        /// </summary>
        public string ItemId
        {
            get { return this.CallMethod<string>("get_id()"); }
        }

        /// <summary>
        /// Gets the index of the current grid item.
        /// </summary>
        public int ItemIndex
        {
            get { return itemIndex; }
        }

        /// <summary>
        /// Gets a value indicating whether the grid item is selected.
        /// </summary>
        public bool Selected
        {
            get
            {
                return this.CallMethod<bool>("get_selected()");
            }
        }

        /// <summary>
        /// Gets a value indicating whether the grid item is in edit mode.
        /// </summary>
        public bool Edited
        {
            get
            {
                // Ordinal prefix match, so a row whose class list starts with another class before
                // "GridEditRow_" reads as not edited.
                return this.BaseElement.GetAttributeValueOrEmpty("class").StartsWith("GridEditRow_", StringComparison.Ordinal);
            }
        }

        #endregion

        #region Base method overrides

        /// <summary>
        /// Override the AssignElement to do some logic.
        /// </summary>
        /// <param name="e"></param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            try
            {
                // Index, grid id and button are only set when validation passes; otherwise they
                // keep their previous or default values.
                if (this.ValidateControl())
                {
                    //set the index of the item
                    this.itemIndex = int.Parse(this.ID.Substring(this.ID.LastIndexOf('_') + 1));
                    //get the grid id
                    int gridIdEnd = this.ID.LastIndexOf("_ctl00", StringComparison.Ordinal);
                    this.gridId = this.ID.Substring(0, gridIdEnd >= 0 ? gridIdEnd : this.ID.IndexOf('_'));
                    //find the expand collapse button
                    foreach (HtmlTableCell cell in this.Cells)
                    {
                        // Each cell overwrites the previous result, so the field ends up holding
                        // the match from the last cell searched, or null.
                        expandCollapseButton = cell.Find.ByCustom(button =>
                            button.GetAttributeValueOrEmpty("class").Equals("rgExpand") ||
                            button.GetAttributeValueOrEmpty("class").Equals("rgCollapse"));
                        // The search stops at the first match or after the cell with index 4, so a
                        // button in a later column is never found and CanExpand stays false.
                        if (expandCollapseButton != null || cell.CellIndex > 3)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is reported through AssignFailed and then rethrown, so callers still
                // see the original exception.
                this.AssignFailed(ex);
                throw;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Initialize the FindParam for RadGridDatItem controls
        /// </summary>
        private void InitializeGridItemLocator()
        {
            // Rows are matched by a "Row_" class fragment while footer and pager rows are
            // excluded, which leaves data and alternating rows.
            this.gridItemLocator = new FindParam(
                new string[]
                {
                    "class=~Row_",
                    "class=!GridFooter_",
                    "class=!GridPager_"
                });

            this.gridItemLocator.TagName = "tr";
            //add azimuth
            FindParam uppercell = new FindParam();
            uppercell.Type = FindType.Parent;
            uppercell.TagName = "tbody";
            // The constraint ties the row to its tbody parent, which keeps header rows in a thead
            // out of the match.
            FindParamConstraint rowContraint = new FindParamConstraint(-1, uppercell);
            this.gridItemLocator.Constraints = new[] { rowContraint };
        }

        #endregion
    }
}
