using System;
using System.Drawing;
using System.Globalization;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Wraps a grid column header cell; the column is reached through client-side script built from
    /// the parent table ID and the cell position.
    /// </summary>
    public class GridTableHeader : HtmlTableCell
    {
        #region Private fields

        private HtmlFindExpression headerCellLocator;
        private HtmlInputCheckBox clientSelectCheckBox;
        private Element inputSort;
        private bool multiHeadersEnabled;
        private string tableId;
        private int rowIndex;

        #endregion

        /// <summary>
        /// Creates an instance of GridTableHeader that has no locator defined. It is mainly used when a GridTableHeader instance is creating via Find.AllByContainer
        /// method, otherwise, in order to be used in any other method, an element should be assigned (see AssignElement)
        /// </summary>
        public GridTableHeader()
        {
            this.InitializeHeaderCellLocator();
        }

        /// <summary>
        /// This constructor takes an ArtOfTest Element instance and wraps it by a GridTableHeader instance
        /// </summary>
        /// <param name="element">The ArtOfTest Element to be wrapped by the current GridTableHeader object</param>
        public GridTableHeader(Element element)
            : base(element)
        {
            this.InitializeHeaderCellLocator();
        }

        /// <summary>
        /// Returns an HtmlFindExpression representing the GridTableHeader locator
        /// </summary>
        public override IFindExpression LocatorExpression => this.headerCellLocator;

      /// <summary>
        /// Gets the zero-based index of the header cell within its row
        /// </summary>
        public int ColumnIndex => this.CellIndex;

      /// <summary>
        /// Gets the ID of the parent table.
        /// </summary>
        public string TableID => tableId;

      /// <summary>
        /// Gets the zero-based index of the row that holds the header cell.
        /// </summary>
        public int RowIndex => rowIndex;

      /// <summary>
      /// With multi-column headers a cell's position in its row does not equal its column index, so
      /// the index is looked up in the client-side list of multi header cells. The "_Header" suffix
      /// is removed to address the table view, e.g. "Grid1_ctl00_Header" gives "Grid1_ctl00".
      /// </summary>
      public override string ClientSideLocator
        {
            get
            {
                if (MultiHeadersEnabled)
                {
                    string script = string.Format(
                        "$telerik.$.inArray($get('{0}').tHead.rows[{1}].cells[{2}], Telerik.Web.UI.Grid.getMultiHeaderCells($find('{3}')))",
                        TableID,
                        RowIndex,
                        CellIndex,
                        TableID.Replace("_Header", string.Empty));

                    // A cell not in the multi header list yields -1, which produces a locator for
                    // no column.
                    int clientColumnIndex = base.OwnerBrowser.Actions.InvokeScript<int>(script);
                    return string.Format("$find('{0}').get_columns()[{1}]", TableID.Replace("_Header", string.Empty), clientColumnIndex);
                }

                return string.Format(
                    "$find('{0}').get_columns()[{1}]",
                    TableID.Replace("_Header", string.Empty),
                    ColumnIndex);
            }
        }

        /// <summary>
        /// Gets the unique name of the header.
        /// </summary>
        public string UniqueName => this.CallMethod<string>("get_uniqueName()");

      /// <summary>
        /// Gets the header cell column group name.
        /// </summary>
        public string GroupName => this.CallMethod<string>("get_columnGroupName()", string.Empty);

      /// <summary>
        /// Gets the ColumnSortOrder of the column.
        /// </summary>
        public GridColumnSortOrderType SortOrder
        {
            get
            {
                this.Refresh();

                // A header with no visible sort element reports None.
                if (this.inputSort == null)
                    return GridColumnSortOrderType.None;
            
                string inputValue = inputSort.CssClassAttributeValue;
                // Only the end of the class attribute is tested, so the sort class must come last;
                // any other class throws below.
                if (inputValue.EndsWith("rgSortAsc"))
                    return GridColumnSortOrderType.Ascending;

                if (inputValue.EndsWith("rgSortDesc"))
                    return GridColumnSortOrderType.Descending;

                throw new InvalidOperationException("Unrecognized CssClass '" + inputSort.CssClassAttributeValue + "'!");
            }
        }

        /// <summary>
        /// Gets a value that is indicating whether this column can be resized.
        /// </summary>
        public bool Resizable => this.CallMethod<bool>("get_resizable()");

      /// <summary>
        /// Gets a value that is indicating whether this column can be reordered.
        /// </summary>
        public bool Reorderable => this.CallMethod<bool>("get_reorderable()");

      /// <summary>
        /// Gets the visibility of the table header cell.
        /// </summary>
        public bool Visible => this.CallMethod<bool>("get_visible()");

      /// <summary>
        /// Gets whether header cell is selected.
        /// </summary>
        public bool Selected => this.CallMethod<bool>("get_selected()");

      /// <summary>
        /// Gets whether header cell is filtered. Returns true if col is filtered and false otherwise.
        /// </summary>
        public bool Filtered => CssClass.Contains("rgFiltered rgHeader");

      public bool MultiHeadersEnabled => multiHeadersEnabled;

      public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            try
            {
                if (this.ValidateControl())
                {
                    if (this.BaseElement.ChildNodes.Count > 0)
                    {
                        // The sort control is the first input or button with an rgSort class that
                        // is not hidden by an inline display: none style; hidden ones would not
                        // react to a click.
                        this.inputSort = this.Find.ByCustom(
                            button =>
                            {
                                if (button.ElementType == ElementType.Input || button.TagName == "button")
                                {
                                    if (button.CssClassAttributeValue.Contains("rgSort"))
                                    {
                                        return
                                            !button.GetAttributeValueOrEmpty("style").ToLower(
                                                CultureInfo.CurrentCulture).Contains(
                                                    "display: none");
                                    }
                                }
                                return false;
                            });

                        clientSelectCheckBox = this.Find.ByAttributes<HtmlInputCheckBox>("id=~SelectCheckBox");

                    }

                    // The result is discarded; the call only makes assignment fail when the cell
                    // is not inside a RadGrid.
                    this.Parent<RadGrid>();
                    var parentTable = this.Parent<HtmlTable>();
                    tableId = parentTable.ID;

                    var row = Parent<HtmlTableRow>();
                    rowIndex = row.RowIndex;

                    // Boolean() turns an undefined flag into false, so InvokeScript always gets a
                    // bool.
                    var script = string.Format("(function(){{return Boolean($find('{0}')._hasMultiHeaders)}})()", this.TableID.Replace("_Header", string.Empty));
                    multiHeadersEnabled = base.OwnerBrowser.Actions.InvokeScript<bool>(script);
                }
            }
            catch (Exception e1)
            {
                this.AssignFailed(e1);
                throw;
            }
        }

        /// <summary>
        /// Gets an invocation proxy instance, which encapsulates an assert methods collection related to the current control 
        /// </summary>
        /// <returns>RadControlAssert</returns>
        public RadControlAssert ControlAssert() => new RadControlAssert(this);

      /// <summary>
        /// Sorts the column using a LeftClick action
        /// </summary>
        public void Sort()
        {
            if (this.inputSort == null)
            {
                // Without a sort element the first child, usually the header link, is clicked;
                // this throws when the cell has no children.
                CommonHelper.GetControl(BaseElement.ChildNodes[0]).Click();
                return;
            }

            if (inputSort.TagName =="button")
            {
                inputSort.As<HtmlButton>().Click();
                return;

            }
            CommonHelper.GetControl(inputSort).Click();
        }

        /// <summary>
        /// Shows the context menu by performing a right MouseClick at the center of the HeaderCell
        /// </summary>
        public void ShowContextMenu()
        {
            MouseClick(MouseClickType.RightClick);
        }

        /// <summary>
        /// A LeftClick action performed on the clientSelectCheckBox
        /// </summary>
        public void ClientSelectCheckBoxClick()
        {
            if (this.clientSelectCheckBox == null)
                throw new InvalidOperationException("Grid client select check box is not available!");

            this.clientSelectCheckBox.Click();
        }

        /// <summary>
        /// Drags the header cell onto the GroupPanel of the Grid
        /// </summary>
        public void DragToGroup()
        {
            var groupPanel = this.Parent<RadGrid>().GroupPanel;

            if (groupPanel == null)
                throw new InvalidOperationException("Grid group panel is not enabled!");

            this.DragTo(groupPanel);
        }

        /// <summary>
        /// Reorders the header cell between two columns.
        /// </summary>
        /// <param name="targetHeader">The header cell that the current header cell will be reordered in front.</param>
        public void Reorder(HtmlControl targetHeader)
        {
            var targetRectangle = targetHeader.GetRectangle();
            Point dragPoint = targetRectangle.Location;
            // Half the target width; dropping at the top centre of the target, 2 pixels below its
            // top edge, places this column in front of it.
            var middle = (targetRectangle.Right - targetRectangle.Left)/2;
            this.DragTo(new Point(dragPoint.X + middle, dragPoint.Y + 2));
        }

        /// <summary>
        /// Reorders the header cell between two columns.
        /// </summary>
        /// <param name="headerName">The headerName value of the column that the current header cell will be reordered.</param>
        public void Reorder(string headerName)
        {
            // Exact unique name first, then the name with spaces removed, e.g. "Order Date" also
            // matches "OrderDate".
            var header = this.Parent<RadGrid>().Find.ByCustom<GridTableHeader>(
                delegate(GridTableHeader hedr) { return hedr.UniqueName.Equals(headerName); });

            if (header == null)
            {
                header = this.Parent<RadGrid>().Find.ByCustom<GridTableHeader>(
                    delegate(GridTableHeader hedr) { return hedr.UniqueName.Equals(headerName.Replace(" ", string.Empty)); });

                if (header == null)
                {
                    throw new ArgumentException("A column with name '" + headerName + "' does not exist!");
                }
            }

            Reorder(header);
        }

        private void InitializeHeaderCellLocator()
        {
            // Header th cells only, excluding expand columns and cells that carry a colspan
            // attribute, such as group cells spanning several columns.
            this.headerCellLocator = new HtmlFindExpression(new[]
                {
                    "class=~rgHeader", 
                    "class=!rgExpandCol",
                    "tagname=th",
                    "colspan=-"
                });
        }
    }
}
