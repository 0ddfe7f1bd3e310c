using System;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using HtmlControl = ArtOfTest.WebAii.Controls.HtmlControls.HtmlControl;
using ArtOfTest.Common.Design.Exceptions;

namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>
    /// Represents a header cell of RadGrid control.
    /// </summary>
    public class RadGridHeaderCellHtmlControl : HtmlTableCell
    {
        /// <summary>
        /// Holds the Find expression of this control.
        /// </summary>
        FindParam headerCellLocator;
        
        /// <summary>
        /// Holds the client select check box.
        /// </summary>
        HtmlInputCheckBox clientSelectCheckBox;

        /// <summary>
        /// Holds the items input sort button.
        /// </summary>
        HtmlInputButton inputSort;

        /// <summary>
        /// Constructs a new instance of RadGridHeaderCellHtmlControl.
        /// </summary>
        public RadGridHeaderCellHtmlControl()
        {
            InitializeHeaderCellLocator();
        }

        /// <summary>
        /// Constructs a new instance of RadGridHeaderCellHtmlControl.
        /// </summary>
        /// <param name="element">The element in the browser it represents.</param>
        public RadGridHeaderCellHtmlControl(Element element) : base(element)
        {
            InitializeHeaderCellLocator();
        }

        /// <summary>
        /// Gets the control Find expression.
        /// </summary>
        public override FindParam Locator
        {
            get { return headerCellLocator; }
        }

        /// <summary>
        /// Gets the column index of the cell.
        /// </summary>
        public int ColumnIndex
        {
            // The column index is the cell's position in the header row, and it is used as the
            // index into the client-side columns array.
            get { return this.CellIndex; }
        }

        /// <summary>
        ///  Gets the client-side locator prefix for this control.
        /// </summary>
        public override string ClientSideLocator
        {
            get 
            {
                // Removing "_Header" from the header table ID gives the grid client ID, for
                // example "Grid1_Header" gives "$find('Grid1').get_columns()[2]" for column index
                // 2.
                return string.Format("$find('{0}').get_columns()[{1}]", 
                    (this.Parent<HtmlTable>().ID).Replace("_Header", string.Empty), 
                    this.ColumnIndex);
            }
        }

        /// <summary>
        /// Gets the unique name of the column.
        /// </summary>
        public string UniqueName
        {
            get 
            {
                return this.CallMethod<string>("get_uniqueName()");
            }
        }

        /// <summary>
        /// Indicates the current sort order of the column. Returns Ascending, Descending or None depending on the sorting state.
        /// </summary>
        public GridColumnSortOrder SortOrder
        {
            get
            {
                // A column with no sort button reports None.
                if (inputSort == null)
                    return GridColumnSortOrder.None;
                else
                {
                    // The class must equal "rgSortAsc" exactly. Any other class, including none,
                    // is reported as Descending.
                    if (!inputSort.BaseElement.GetAttributeValueOrEmpty("class").Equals("rgSortAsc"))
                        return GridColumnSortOrder.Descending;
                    else
                        return GridColumnSortOrder.Ascending;
                }
            }
        }

        /// <summary>
        /// Indicates whether the column can be resized.
        /// </summary>
        public bool Resizable
        {
            get 
            {
                return this.CallMethod<bool>("get_resizable()");
            }
        }

        /// <summary>
        /// Indicates whether the column can be reordered.
        /// </summary>
        public bool Reorderable
        {
            get
            {
                return this.CallMethod<bool>("get_reorderable()");
            }
        }

        /// <summary>
        /// Indicates whether the column is visible.
        /// </summary>
        public bool Visible
        {
            get
            {
                return this.CallMethod<bool>("get_visible()");
            }
        }

        /// <summary>
        /// When overridden in derived controls, it will be called after the control is recognized to initialize the control
        /// with the passed in element.
        /// </summary>
        /// <param name="e"></param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // A failure during setup is reported through AssignFailed and then rethrown, so
            // recognition stops with the original exception.
            try
            {
                // Make sure its a valid control
                if (ValidateControl() && this.BaseElement.ChildNodes.Count > 0)
                {
                    // Get the sort button
                    inputSort = Find.ByAttributes<HtmlInputButton>(new string[] { string.Format("class=~{0}", "rgSort") });
                    // Matches any check box whose id contains "SelectCheckBox".
                    clientSelectCheckBox = Find.ByAttributes<HtmlInputCheckBox>(new string[] { string.Format("id=~{0}", "SelectCheckBox") });
                }
            }
            catch(Exception exc)
            {
                AssignFailed(exc);
                throw;
            }
        }

        #region Control's methods

        /// <summary>
        /// Sorts the column.
        /// </summary>
        public void Sort()
        {
            // Without a sort button, the first child of the cell is clicked if it is an anchor or
            // a span. Any other element type is not clicked.
            if (inputSort == null)
            {
                Element element = this.BaseElement.ChildNodes[0];
                switch (element.ElementType)
                {
                    case ElementType.Anchor:
                        element.As<HtmlAnchor>().Click();
                        break;
                    case ElementType.Span:
                        element.As<HtmlSpan>().Click();
                        break;
                }
            }
            else
                inputSort.Click();
            }

        /// <summary>
        /// Does a client-side selection on the column.
        /// </summary>
        public void ClientSelectCheckBoxClick()
        {
            if (clientSelectCheckBox == null)
            {
                // Fails at once when the column has no client select check box, rather than doing
                // nothing.
                throw new InvalidOperationException("Grid client select check box is not available!");
            }
            else
            {
                clientSelectCheckBox.Click();
            }
        }
        #endregion

        /// <summary>
        /// Starts a drag and drop operation putting the current grid column into the grid group panel.
        /// </summary>
        public void DragToGroup()
        {
            RadGridGroupPanelHtmlControl groupPanel = this.Parent<RadGridHtmlControl>().GroupPanel;
            // The group panel is null when grouping is not enabled on the grid, so dragging is
            // refused.
            if (groupPanel == null)
            {
                throw new InvalidOperationException("Grid group panel is not enabled!");
            }

            DragTo(groupPanel);
        }

        private void InitializeHeaderCellLocator()
        {
            // Recognises th cells whose class contains "GridHeader_", matching the header rule in
            // GridTableItemIdentifier.
            this.headerCellLocator = new FindParam(new string[] { "class=~GridHeader_" });
            this.headerCellLocator.TagName = "th";
        }
    }
}
