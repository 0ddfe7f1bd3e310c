/*
 * Wraps a grid view footer row and lists its cells. It finds PART_DataCellsPresenter, then the
 * GridViewCellsPanel under it, and casts every child of that panel to GridViewFooterCell. The list
 * is built fresh on each read of FooterCells.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System.ComponentModel;
using System.Drawing.Design;
using ContentControl = ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl;
using IGridViewFooterRow = Telerik.WebAii.Controls.Xaml.IGridViewFooterRow;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class GridViewFooterRow : ContentControl, IGridViewFooterRow
    {        
        private IList<GridViewFooterCell> footerCells;

        [Browsable(true)]
        [Editor("Telerik.WebAii.Controls.Xaml.Design.AutomationElementCollectionEditor," + XamlConstants.XamlDesignerNamespace, typeof(UITypeEditor))]
        [Category("XAML Properties")]
        public IList<GridViewFooterCell> FooterCells
        {
            get
            {
                footerCells = new List<GridViewFooterCell>();
                // Every child is taken without filtering by tag or visibility, unlike
                // GridViewDataControl.Rows. The cell order is the panel's child order.
                foreach (var item in CellPanel.Children)
                {
                    footerCells.Add(item.CastAs<GridViewFooterCell>());
                }

                return footerCells;
            }            
        }

        private FrameworkElement DataCellsPanel
        {
            get
            {
                return this.Find.ByName("PART_DataCellsPresenter");
            }
        }

        private FrameworkElement CellPanel
        {
            get
            {
                return this.DataCellsPanel.Find.ByType("GridViewCellsPanel");
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            // Drops the list from the previous FooterCells read once the element reference
            // changes.
            footerCells = null;
        }

        #region IGridViewFooterRow

        System.Collections.Generic.IList<Telerik.WebAii.Controls.Xaml.IGridViewFooterCell> IGridViewFooterRow.FooterCells
        {
            // Builds a new list on each call; the Select only upcasts each cell.
            get { return this.FooterCells.Select<GridViewFooterCell, Telerik.WebAii.Controls.Xaml.IGridViewFooterCell>(c => c).ToList(); }
        }

        #endregion //IGridViewFooterRow        
    }
}
