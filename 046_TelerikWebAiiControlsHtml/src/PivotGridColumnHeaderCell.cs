using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// A class that represents PivotGrid Column header cell
    /// </summary>
    public class PivotGridColumnHeaderCell : HtmlTableCell
    {
        HtmlFindExpression cellLocator;
        Element inputExpandCollapse;
        Element anchorExpandCollapse;
        PivotGridHeaderCellType headerCellType;
        bool expanded;

        /// <summary>
        /// Creates a new instance of the PivotGridColumnHeaderCell class.
        /// </summary>
        public PivotGridColumnHeaderCell()
            : base()
        {
            InitializeCellLocator();
        }

        /// <summary>
        /// Creates a new instance of the PivotGridColumnHeaderCell class.
        /// </summary>
        public PivotGridColumnHeaderCell(Element element)
            : base(element)
        {
            InitializeCellLocator();
        }

        /// <summary>
        /// Locator expression used to find this cell
        /// </summary>
        public override IFindExpression LocatorExpression
        {
            get
            {
                return cellLocator;
            }
        }
    
        /// <summary>
        /// PivotGrid Column header cell type
        /// </summary>
        public PivotGridHeaderCellType HeaderCellType
        {
            get
            {
                return headerCellType;
            }
        }

        /// <summary>
        /// PivotGrid Column Header Cell text
        /// </summary>
        public string CellText
        {
            get
            {
                string txt = this.BaseElement.GetPreservedInnerText(true);
                // A cell whose whole text is "&nbsp;" is returned as empty. Otherwise each
                // "&nbsp;" becomes a space and the result is trimmed.
                if (!"&nbsp;".Equals(txt))
                    return txt.Replace("&nbsp;", " ").Trim();
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the index of the parent row when this column header cell is in a VirtualScrolling
        /// </summary>
        public int ParentItemIndex
        {
            get
            {
                // This assumes the cell sits inside a table row, since the value is that row's
                // index.
                return this.Parent<HtmlTableRow>().RowIndex;
            }
        }

        /// <summary>
        /// Gets a bool value determining whether this column has expand/collapse capabilities.
        /// </summary>
        public bool CanExpandCollapse
        {
            get
            {
                // The expand/collapse controls are found only in AssignElement, so this reflects
                // the DOM as it was at assignment.
                return inputExpandCollapse != null || anchorExpandCollapse != null;
            }
        }

        /// <summary>
        /// Gets a bool value determining whether the column is in expanded state.
        /// </summary>
        public bool Expanded
        {
            get
            {
                // True means the button currently shows the collapse icon, which marks the column
                // as already expanded.
                return expanded;
            }
        }

        /// <summary>
        /// Expands the column
        /// </summary>
        public void Expand()
        {
            // The click happens only when the column is collapsed, so calling Expand on an
            // expanded column does nothing.
            ExpandCollapse(!Expanded);
        }

        /// <summary>
        /// Collapse the column
        /// </summary>
        public void Collapse()
        {
            // The click happens only when the column is expanded.
            ExpandCollapse(Expanded);
        }

        /// <summary>
        /// Expand or collapse the column
        /// </summary>
        /// <param name="click">A bool value determining whether the click is performed or status changed using settings.</param>
        public void ExpandCollapse(bool click)
        {
            // Nothing happens when no toggle control exists or click is false. An anchor is
            // preferred over an input button.
            if ((inputExpandCollapse != null || anchorExpandCollapse != null) && click)
            {
                if (anchorExpandCollapse != null)
                    anchorExpandCollapse.As<HtmlAnchor>().MouseClick();
                else
                {
                    CommonHelper.GetControl(inputExpandCollapse).Click();
                }
            }
        }

        /// <summary>
        /// Assigns a WebAii Element to the PivotGridColumnHeaderCell
        /// </summary>
        /// <param name="e">The WebAii Element to assign this RadControl with.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            try
            {
                if (ValidateControl())
                {
                    // Cells without children are skipped, leaving both toggles null and expanded
                    // false.
                    if (this.BaseElement.ChildNodes.Count > 0)
                    {
                        inputExpandCollapse = Find.ByCustom(button => button.ElementType == ElementType.Input &&
                                                                       (button.CssClassAttributeValue.Contains("rpgCollapse") ||
                                                                        button.CssClassAttributeValue.Contains("rpgExpand")));
                        anchorExpandCollapse = Find.ByCustom(button => button.ElementType == ElementType.Anchor &&
                                                                       (button.CssClassAttributeValue.Contains("rpgCollapse") ||
                                                                        button.CssClassAttributeValue.Contains("rpgExpand")));
                        if (inputExpandCollapse != null || anchorExpandCollapse != null)
                        {
                            if (anchorExpandCollapse != null)
                            {
                                expanded = anchorExpandCollapse.CssClassAttributeValue.Contains("rpgCollapse");
                            }
                            else
                            {
                                expanded = inputExpandCollapse.CssClassAttributeValue.Contains("rpgCollapse");
                            }
                        }
                    }
                    headerCellType = PivotGridHeaderCellType.ColumnHeaderCell;
                    string cls = this.CssClass;
                    // The GrandTotal check runs last, so it takes priority. The substring
                    // "rpgColumnHeaderTotal" does not occur within "rpgColumnHeaderGrandTotal", so
                    // the two tests are independent.
                    bool isColTotal = cls.IndexOf("rpgColumnHeaderTotal") > -1;
                    bool isColGrandTotal = cls.IndexOf("rpgColumnHeaderGrandTotal") > -1;
                    if (isColTotal) headerCellType = PivotGridHeaderCellType.ColumnHeaderTotalCell;
                    if (isColGrandTotal) headerCellType = PivotGridHeaderCellType.ColumnHeaderGrandTotalCell;
                }
            }
            catch (Exception ex)
            {
                AssignFailed(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets an instance of RadControlAssert to do bussiness assertions. For framework use only.
        /// </summary>
        /// <returns>An instance of RadControlAssert.
        /// </returns>
        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }
        #region Locators Initializers

        private void InitializeCellLocator()
        {
            // Column header cells are th elements whose class contains rpgColumnHeader.
            cellLocator = new HtmlFindExpression("class=~rpgColumnHeader", "tagname=th");
        }

        #endregion
    }
}
