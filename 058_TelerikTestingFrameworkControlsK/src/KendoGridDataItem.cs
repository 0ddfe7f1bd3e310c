/*
 * Wraps a grid data row: a tr with role row, not a grouping row, under a tbody inside a grid. It
 * works out its position among the data rows by running script in the browser. It reports
 * selection from its own CSS class or its children's.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI.BaseControls;
using System.Linq;

namespace Telerik.TestingFramework.Controls.KendoUI
{
    public class KendoGridDataItem : KendoUIHtmlTableRowBase
    {
        /// <summary>
        /// Set in AssignElement after validation, and set again on every ItemIndex read.
        /// </summary>
        private KendoGrid parentGrid;

        public KendoGridDataItem()
        {
        }

        public KendoGridDataItem(Element element) : base(element)
        { }

        #region Public properties

        public KendoGrid ParentGrid
        {
            get
            {
                return parentGrid;
            }
        }

        public bool Selected
        {
            get
            {
                // A row counts as selected when it, or any direct child node, has
                // k-state-selected, so a selected cell also makes its row selected.
                if (CssClass.Contains(KendoGridConstants.CssSelectedItem))
                    return true;
                else
                    return this.ChildNodes.Any(c => c.CssClassAttributeValue.Contains(KendoGridConstants.CssSelectedItem));
            }
        }

        public int ItemIndex
        {
            get
            {
                parentGrid = this.Parent<KendoGrid>();
                // Finds the grid by tag-name index, so the second div on the page gives
                // $('div:eq(1)').data('kendoGrid').
                string gridClientLocator = "$('" + parentGrid.TagName + ":eq(" + parentGrid.BaseElement.TagNameIndex + ")').data('kendoGrid')";
                string itemLocator = "grid.tbody.find('tr:eq(" + this.BaseElement.AbsoluteSiblingTagIndex + ")')";
                string siblingItemsLocator = "grid.tbody.find('>tr:not(.k-grouping-row)')";
                // Finds this row by its sibling index among the tbody rows, then gets its position
                // among direct rows that are not grouping rows. With a group row at sibling 0 and
                // this row at sibling 2, the result is 1. $.inArray gives -1 when the row is not
                // in the list.
                string scriptToInvoke = "var grid = " + gridClientLocator + "; var row = " + itemLocator + "; var arr = " + siblingItemsLocator + "; $.inArray(row[0], arr)";
                return this.OwnerBrowser.Actions.InvokeScript<int>(scriptToInvoke);
            }
        }
        #endregion

        #region Public overrides

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            try
            {
                if (ValidateControl())
                {
                    parentGrid = Parent<KendoGrid>();
                }
            }
            catch (System.Exception ex)
            {
                base.AssignFailed(ex);
                throw;
            }
        }

        protected override void InitializeMatchExpression()
        {
            var findExpression = new HtmlFindExpression()
            {
                "tagname=tr",
                "class=!k-grouping-row",
                "role=row"
            };

            // Also check for parent tbody
            findExpression.AddHierarchyConstraint(
                new HierarchyConstraint(
                    new HtmlFindExpression()
                    {
                        "tagname=tbody"
                    }, -1));


            findExpression.AddHierarchyConstraint(
                new HierarchyConstraint(
                    new HtmlFindExpression()
                    {
                        "role=?grid"
                    }, -2));

            matchExpression = findExpression;
        }
        #endregion

    }
}
