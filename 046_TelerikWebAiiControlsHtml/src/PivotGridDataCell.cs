using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// A class that represents PivotGrid Data cell
    /// </summary>
    public class PivotGridDataCell : HtmlTableCell
    {
        HtmlFindExpression cellLocator;
        PivotGridDataCellType dataCellType;

        /// <summary>
        /// PivotGrid Data cell type
        /// </summary>
        public PivotGridDataCellType DataCellType
        {
            get
            {
                return dataCellType;
            }
        }

        /// <summary>
        /// Creates a new instance of the PivotGridDataCell class.
        /// </summary>
        public PivotGridDataCell()
            : base()
        {
            InitializeCellLocator();
        }

        /// <summary>
        /// Creates a new instance of the PivotGridDataCell class.
        /// </summary>
        public PivotGridDataCell(Element element)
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
        /// PivotGrid Data cell text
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
        /// Gets the index of the parent row of this data cell
        /// </summary>
        public int ParentItemIndex
        {
            get
            {
                return this.Parent<HtmlTableRow>().RowIndex;
            }
        }

        /// <summary>
        /// Assigns a WebAii Element to the PivotGridDataCell
        /// </summary>
        /// <param name="e">The WebAii Element to assign this RadControl with.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            try
            {
                if (ValidateControl())
                {
                    // Later checks override earlier ones, so grand-total classes win over total
                    // classes. A cell that is both a row and a column total becomes TotalDataCell,
                    // and the same rule applies for grand totals.
                    dataCellType = PivotGridDataCellType.DataCell;
                    string cls = this.CssClass;
                    bool isRowTotal = cls.IndexOf("rpgRowTotalDataCell") > -1;
                    bool isColTotal = cls.IndexOf("rpgColumnTotalDataCell") > -1;
                    bool isRowGT = cls.IndexOf("rpgRowGrandTotalDataCell") > -1;
                    bool isColGT = cls.IndexOf("rpgColumnGrandTotalDataCell") > -1;
                    if (isRowTotal) dataCellType = PivotGridDataCellType.RowTotalDataCell;
                    if (isColTotal)
                    {
                        if (isRowTotal)
                            dataCellType = PivotGridDataCellType.TotalDataCell;
                        else
                            dataCellType = PivotGridDataCellType.ColumnTotalDataCell;
                    }
                    if (isRowGT) dataCellType = PivotGridDataCellType.RowGrandTotalDataCell;
                    if (isColGT)
                    {
                        if (isRowGT)
                            dataCellType = PivotGridDataCellType.GrandTotalDataCell;
                        else
                            dataCellType = PivotGridDataCellType.ColumnGrandTotalDataCell;
                    }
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
            // Data cells are td elements whose class contains rpgDataCell.
            cellLocator = new HtmlFindExpression("class=~rpgDataCell", "tagname=td");
        }

        #endregion
    }
}
