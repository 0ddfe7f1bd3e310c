/*
 * Wraps a grid body cell: a td with role gridcell in a non-grouping row, with a role=grid element
 * further up. AssignElement stores the parent KendoGridDataItem once validation passes. Selected
 * and VIndex read that row, while HIndex comes from the cell's own CellIndex.
 */
using System;
using System.Linq;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using Telerik.TestingFramework.Controls.KendoUI.BaseControls;

namespace Telerik.TestingFramework.Controls.KendoUI
{
    public class KendoGridDataCell : KendoUIHtmlTableCellBase
    {
        /// <summary>
        /// Null until AssignElement validates the element. Selected and VIndex use it without
        /// checking.
        /// </summary>
        private KendoGridDataItem parentGridDataItem;

        public KendoGridDataCell()
        {
        }

        public KendoGridDataCell(Element element) : base(element)
        { }

        #region Public properties

        public KendoGridDataItem ParentGridDataItem
        {
            get
            {
                return parentGridDataItem;
            }
        }
        public string CellText
        {
            get
            {
                return InnerText.Trim();
            }
        }
        public bool Selected
        {
            get
            {   
                // A selected row makes every cell in it count as selected. Otherwise the cell's
                // own class decides.
                if(parentGridDataItem.CssClass.Contains(KendoGridConstants.CssSelectedItem))
                    return true;
                else
                    return this.CssClass.Contains(KendoGridConstants.CssSelectedItem);
            }
        }

        /// <summary>
        /// Returns the index of the column, from left where it is called, to right
        /// starts from 0
        /// </summary>
        public int HIndex
        {
            get
            {
                return this.CellIndex;
            }
        }

        public void Groupable()
        {
            CallMethod<string>("options.groupable");
        }

        /// <summary>
        /// Get the data row in which this data cell resides.
        /// </summary>
        public int VIndex
        {
            get
            {
                // Uses the row's ItemIndex, which runs a script in the browser to work out the
                // position.
                return ParentGridDataItem.ItemIndex;
            }
        }

        /// <summary>
        /// Clicks this data cell.
        /// </summary>
        public void ClickItem()
        {
            MouseClick();
        }

        #endregion

        #region Public overrides

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            try
            {
                // A failure during validation or while finding the parent row is reported to the
                // base class and then rethrown.
                if (ValidateControl())
                {
                    parentGridDataItem = Parent<KendoGridDataItem>();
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
                "tagname=td",
                "role=gridcell"
            };

            // The row must not have class k-grouping-row, so cells of group header rows never
            // match.
            findExpression.AddHierarchyConstraint(
                new HierarchyConstraint(
                    new HtmlFindExpression()
                    {
                        "tagname=tr",
                        "class=!k-grouping-row"
                    }, -1));


            // Also requires a role=grid element at offset -3, beside the row constraint at -1.
            findExpression.AddHierarchyConstraint(
                new HierarchyConstraint(
                    new HtmlFindExpression()
                    {
                        "role=grid"
                    }, -3));

            matchExpression = findExpression;
        }
        #endregion

    }
}
