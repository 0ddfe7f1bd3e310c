/*
 * Wraps one data row of a Telerik Blazor grid and reports its selection state and position. Rows
 * are matched as role=row elements that have k-master-row and lack k-grouping-row. The match is
 * constrained against the grid expression at an offset chosen by the components release. ItemIndex
 * reads the row's data-render-row-index attribute through GetValue and turns it into a zero-based
 * value.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;


using Telerik.TestingFramework.Controls.SynoNia.Blazor.BaseControls;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.Grid
{
    public partial class TelerikBlazorGridDataItem : TelerikBlazorHtmlTableRowBase
	{
        public TelerikBlazorGridDataItem() : base() { }

        public TelerikBlazorGridDataItem(Element element) : base(element) { }

        public bool IsSelected
        {
            get
            {
                // Refreshes so the class reflects a selection made after the row was found.
                this.Refresh();
                if (this.TelerikComponentsVersion < TelerikComponentsVersion.R22022)
                {
                    return this.CssClass.Contains(TelerikBlazorGridConstants.CssSelectedItem);
                }
                else
                {
                    return this.CssClass.Contains(TelerikBlazorGridConstants.R22022CssSelectedItem);
                }
            }
        }

        public int ItemIndex
        {
            get
            {
                // The attribute value is one higher than the returned index: for
                // data-render-row-index="3" this returns 2. If GetValue yields its 0 default, the
                // result is -1.
                return this.GetValue<int>($"getAttribute('{TelerikBlazorGridConstants.GridItemIndexAttribute}')", 0) - 1;
            }
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // Validation follows the base assignment.
            this.ValidateControl();
        }


        protected override void InitializeMatchExpression()
        {
            HtmlFindExpression findExpression = new HtmlFindExpression( TelerikBlazorGridConstants.DataItemFindExpression );
            HtmlFindExpression gridFindExpression = new HtmlFindExpression(TelerikBlazorGridConstants.GridFindExpression);

            HierarchyConstraint hierarchyConstraint;
            // The offset is -8 before R22022 and -7 from then on, one more than the cell offset
            // for the same release.
            if (this.TelerikComponentsVersion < TelerikComponentsVersion.R22022)
            {
                hierarchyConstraint = new HierarchyConstraint(gridFindExpression, -8);
            }
            else
            {
                hierarchyConstraint = new HierarchyConstraint(gridFindExpression, -7);
            }
            
            findExpression.AddHierarchyConstraint(hierarchyConstraint);

            this.matchExpression = findExpression;
        }

    }
}
