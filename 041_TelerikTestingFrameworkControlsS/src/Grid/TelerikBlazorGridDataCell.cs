/*
 * Wraps one data cell of a Telerik Blazor grid and ties it to its parent row, so selection and the
 * vertical index come from that row. AssignElement sets ParentGridDataItem only when validation
 * passes, and Selected and VIndex read through it. The match expression accepts gridcell elements
 * that are not group cells. It constrains them against the grid expression with an offset that
 * depends on the components release.
 */
using System;
using System.Windows.Forms;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.TestingFramework.Controls.SynoNia.Blazor.BaseControls;


namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.Grid
{
    public partial class TelerikBlazorGridDataCell : TelerikBlazorHtmlTableCellBase
	{
        public TelerikBlazorGridDataCell() : base() { }

        public TelerikBlazorGridDataCell(Element element) : base(element) { }
        /// <summary>
        /// Set from the nearest matching row in AssignElement; it stays null when validation fails.
        /// </summary>
        public TelerikBlazorGridDataItem ParentGridDataItem { get; private set; }

        public string CellText
        {
            get
            {
                // Refreshes before reading so the text reflects the current DOM rather than the
                // state captured at lookup.
                this.Refresh();
                return this.InnerText.Trim();
            }
        }

        public bool Selected
        {
            get
            {
                this.Refresh();
                // Selection is held on the row, so the row's class is checked: k-selected before
                // R22022, k-state-selected from then on.
                if (this.TelerikComponentsVersion < TelerikComponentsVersion.R22022)
                {
                    return this.ParentGridDataItem.CssClass.Contains(TelerikBlazorGridConstants.CssSelectedItem);
                }
                else
                {
                    return this.ParentGridDataItem.CssClass.Contains(TelerikBlazorGridConstants.R22022CssSelectedItem);
                }
            }
        }

        public int HIndex
        {
            // The horizontal position comes from the base table cell index.
            get { return this.CellIndex; }
        }

        public int VIndex
        {
            // The vertical position is the row's data-render-row-index minus one.
            get { return this.ParentGridDataItem.ItemIndex; }
        }

        public void ClickItem()
        {
            this.MouseClick();
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            if (this.ValidateControl())
            {
                // Only a validated cell is linked to its row.
                this.ParentGridDataItem = this.Parent<TelerikBlazorGridDataItem>();
            }
        }

        protected override void InitializeMatchExpression()
        {
            HtmlFindExpression findExpression = new HtmlFindExpression(TelerikBlazorGridConstants.DataCellFindExpression);
            HtmlFindExpression gridFindExpression = new HtmlFindExpression(TelerikBlazorGridConstants.GridFindExpression);

            HierarchyConstraint hierarchyConstraint;
            // The offset against the grid expression is -9 before R22022 and -8 from then on.
            if (this.TelerikComponentsVersion < TelerikComponentsVersion.R22022)
            {
                hierarchyConstraint = new HierarchyConstraint(gridFindExpression, -9);
            }
            else
            {
                hierarchyConstraint = new HierarchyConstraint(gridFindExpression, -8);
            }
            findExpression.AddHierarchyConstraint(hierarchyConstraint);

            this.matchExpression = findExpression;
        }
    }
}
