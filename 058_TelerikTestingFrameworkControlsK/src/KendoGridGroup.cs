/*
 * Wraps a grid group header row: a tr of class k-grouping-row under a tbody inside a table with
 * role grid. It gives the row's position among the group rows and the row's header text.
 * AssignElement stores the parent grid, which GroupIndex needs.
 */
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI.BaseControls;
using ArtOfTest.Common;

namespace Telerik.TestingFramework.Controls.KendoUI
{
    public class KendoGridGroup : KendoUIHtmlTableRowBase
    {
        /// <summary>
        /// Null until AssignElement validates the element. GroupIndex dereferences it through
        /// ParentGrid.
        /// </summary>
        private KendoGrid parentGrid;

        public KendoGridGroup()
        {
        }

        public KendoGridGroup(Element element) : base(element)
        { }

        #region Public properties

        public int GroupIndex
        {
            get
            {
                // The grid is looked up among div elements by its tag-name index, so index 1 gives
                // $('div:eq(1)').
                string gridClientLocator = "$('div:eq(" + this.ParentGrid.BaseElement.TagNameIndex + ")').data('kendoGrid')";
                string itemLocator = "grid.tbody.find('tr:eq(" + this.BaseElement.AbsoluteSiblingTagIndex + ")')";
                string siblingItemsLocator = "grid.tbody.find('tr.k-grouping-row')";
                // Finds this row by sibling index, then gets its position among the k-grouping-row
                // rows. With group rows at siblings 0 and 3, the row at sibling 3 gives 1. A row
                // that is not found gives -1.
                string scriptToInvoke = "var grid = " + gridClientLocator + "; var row = " + itemLocator + "; var arr = " + siblingItemsLocator + "; $.inArray(row[0], arr)";
                return this.OwnerBrowser.Actions.InvokeScript<int>(scriptToInvoke);
            }
        }

        public string GroupText
        {
            get
            {
                // Reads the text of the first child of the first cell. A row without those nodes
                // throws.
                return this.ChildNodes[0].ChildNodes[0].InnerText.Trim();
            }
        }

        public KendoGrid ParentGrid
        {
            get
            {
                return parentGrid;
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
            // Matches the k-grouping-row class that the data row and cell expressions exclude.
            var findExpression = new HtmlFindExpression()
            {
                "tagname=tr",
                "class=k-grouping-row"
            };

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
                        "tagname=table",
                        "role=grid"
                    }, -2));

            matchExpression = findExpression;
        }
        #endregion

    }
}
