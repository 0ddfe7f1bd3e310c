/*
 * Represents one row header cell of a pivot grid and works out its kind and expand state from the
 * markup when an element is assigned. AssignElement looks for an expand or collapse button in the
 * cell and records whether the row is expanded. It also classifies the cell as an ordinary, total
 * or grand total header from its CSS class. Expand and Collapse then click the found button only
 * when the recorded state calls for it; clicking does not update the recorded state.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ElementType = ArtOfTest.WebAii.ObjectModel.ElementType;

namespace Telerik.WebAii.Controls.Html
{
    public class PivotGridRowHeaderCell : HtmlTableCell
    {
        /// <summary>
        /// The class test is a partial match, so cells whose class contains rpgRowHeaderTotal or
        /// rpgRowHeaderGrandTotal are found by this same locator.
        /// </summary>
        HtmlFindExpression cellLocator;
        /// <summary>
        /// Expand or collapse controls found in the cell. Either or both may be null, and when both
        /// exist the anchor is preferred for reading state and for clicking.
        /// </summary>
        Element inputExpandCollapse;
        Element anchorExpandCollapse;
        PivotGridHeaderCellType headerCellType;
        /// <summary>
        /// True when the found button carries rpgCollapse, meaning it currently offers to collapse.
        /// Stays false when the cell has no button.
        /// </summary>
        bool expanded;

        public PivotGridRowHeaderCell()
        {
            InitializeCellLocator();
        }

        public PivotGridRowHeaderCell(Element element)
            : base(element)
        {
            InitializeCellLocator();
        }

        public override IFindExpression LocatorExpression
        {
            get
            {
                return cellLocator;
            }
        }

        public PivotGridHeaderCellType HeaderCellType
        {
            get
            {
                return headerCellType;
            }
        }

        public string CellText
        {
            get
            {
                // A cell holding only "&nbsp;" reads as empty; any other text has "&nbsp;"
                // replaced with a space and is then trimmed.
                string cellText = BaseElement.GetPreservedInnerText(true);
                if (!"&nbsp;".Equals(cellText))
                {
                    return cellText.Replace("&nbsp;", " ").Trim();
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Row index of the enclosing table row, not a position among header cells.
        /// </summary>
        public int ParentItemIndex
        {
            get
            {
                return Parent<HtmlTableRow>().RowIndex;
            }
        }

        public bool CanExpandCollapse
        {
            get
            {
                return this.inputExpandCollapse != null || this.anchorExpandCollapse != null;
            }
        }

        public bool Expanded
        {
            get
            {
                return this.expanded;
            }
        }

        /// <summary>
        /// Clicks only when the cell is recorded as collapsed: with Expanded false, ExpandCollapse
        /// receives true and clicks.
        /// </summary>
        public void Expand()
        {
            ExpandCollapse(!Expanded);
        }

        /// <summary>
        /// Clicks only when the cell is recorded as expanded.
        /// </summary>
        public void Collapse()
        {
            ExpandCollapse(Expanded);
        }

        /// <summary>
        /// Does nothing when click is false or the cell has no button. Otherwise it mouse-clicks
        /// the anchor if present, else clicks the input through its control wrapper.
        /// </summary>
        public void ExpandCollapse(bool click)
        {
            if ((this.inputExpandCollapse != null ||
                 this.anchorExpandCollapse != null) && click)
            {
                if (this.anchorExpandCollapse != null)
                {
                    this.anchorExpandCollapse.As<HtmlAnchor>().MouseClick();
                }
                else
                {
                    this.inputExpandCollapse.GetControl().Click();
                }
            }
        }

        /// <summary>
        /// As in the pager, a failure here is reported through AssignFailed before being rethrown.
        /// </summary>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            try
            {
                if (ValidateControl())
                {
                    // Cells without child nodes skip the search. Both buttons stay null, so the
                    // cell reports itself as collapsed and not expandable.
                    if (BaseElement.ChildNodes.Count > 0)
                    {
                        this.inputExpandCollapse = this.Find.ByCustom(button => button.ElementType == ElementType.Input &&
                            (button.CssClassAttributeValue.Contains("rpgCollapse") || button.CssClassAttributeValue.Contains("rpgExpand")));

                        this.anchorExpandCollapse = Find.ByCustom(button => button.ElementType == ElementType.Anchor &&
                            (button.CssClassAttributeValue.Contains("rpgCollapse") || button.CssClassAttributeValue.Contains("rpgExpand")));

                        if (this.inputExpandCollapse != null || this.anchorExpandCollapse != null)
                        {
                            if (this.anchorExpandCollapse != null)
                            {
                                expanded = anchorExpandCollapse.CssClassAttributeValue.Contains("rpgCollapse");
                            }
                            else
                            {
                                expanded = inputExpandCollapse.CssClassAttributeValue.Contains("rpgCollapse");
                            }
                        }
                    }

                    // Starts as an ordinary row header. The grand total check runs after the total
                    // check, so a class holding both names ends up as a grand total cell.
                    headerCellType = PivotGridHeaderCellType.RowHeaderCell;
                    string CssClass = this.CssClass;
                    var isItemRowHeaderTotalCell = CssClass.IndexOf("rpgRowHeaderTotal") > -1;
                    var isItemRowHeaderGrandTotalCell = CssClass.IndexOf("rpgRowHeaderGrandTotal") > -1;

                    if (isItemRowHeaderTotalCell)
                    {
                        headerCellType = PivotGridHeaderCellType.RowHeaderTotalCell;
                    }

                    if (isItemRowHeaderGrandTotalCell)
                    {
                        headerCellType = PivotGridHeaderCellType.RowHeaderGrandTotalCell;
                    }
                }
            }
            catch (Exception ex)
            {
                AssignFailed(ex);
                throw;
            }
        }

        #region AssertThat

        public RadControlAssert ControlAssert()
        {
            return new RadControlAssert(this);
        }

        #endregion

        private void InitializeCellLocator()
        {
            this.cellLocator = new HtmlFindExpression("class=~rpgRowHeader", "tagname=td");
        }
    }
}
