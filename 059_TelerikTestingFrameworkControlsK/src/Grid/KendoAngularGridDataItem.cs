/*
 * Wraps one data row of the grid and exposes whether it is selected and its item index. Its match
 * expression requires a tr with a kendogridlogicalrow condition and no k-grouping-row class,
 * placed through a hierarchy constraint under the table body that DataItemConstraintFindExpression
 * describes.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI.Angular.BaseControls;

namespace Telerik.TestingFramework.Controls.KendoUI.Angular.Grid
{
    public class KendoAngularGridDataItem : KendoAngularHtmlTableRowBase
    {
        public KendoAngularGridDataItem()
        {
        }

        public KendoAngularGridDataItem(Element element) : base(element)
        {
        }

        public bool IsSelected
        {
            get { return CssClass.Contains(KendoAngularGridConstants.CssSelectedItem); }
        }

        public int ItemIndex
        {
            get
            {
                // Reads the data-kendo-grid-item-index attribute and falls back to 0 when it is
                // missing. Rows without this attribute are the ones that
                // KendoAngularGrid.DataItems leaves out.
                return GetValue<int>("getAttribute('data-kendo-grid-item-index')", 0);
            }
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            ValidateControl();
        }

        protected override void InitializeMatchExpression()
        {
            var findClause = new HtmlFindExpression(KendoAngularGridConstants.DataItemFindExpression);
            // The hierarchy constraint links the row match to the tbody expression with offset -1.
            var hierarchy = new HierarchyConstraint(new HtmlFindExpression(KendoAngularGridConstants.DataItemConstraintFindExpression), -1);
            findClause.AddHierarchyConstraint(hierarchy);
            matchExpression = findClause;
        }
    }
}
