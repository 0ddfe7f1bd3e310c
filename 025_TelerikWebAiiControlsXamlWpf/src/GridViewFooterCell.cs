/*
 * Wraps a grid view footer cell. On each read it finds the aggregate results list inside the cell
 * by type and returns the first such descendant. The explicit IGridViewFooterCell member returns
 * the same object through its interface type.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System.Drawing.Design;
using UIControl = ArtOfTest.WebAii.Silverlight.UI.Control;
using ContentControl = ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl;
using IGridViewFooterCell = Telerik.WebAii.Controls.Xaml.IGridViewFooterCell;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class GridViewFooterCell : ContentControl, IGridViewFooterCell
    {
        public AggregateResultsList AggregateResultList
        {
            get { return this.Find.ByType<AggregateResultsList>(); }
        }

        #region IGridViewFooterCell

        /// <summary>
        /// Compiles only because AggregateResultsList implements IAggregateResultsList.
        /// </summary>
        Telerik.WebAii.Controls.Xaml.GridView.GroupRow.IAggregateResultsList IGridViewFooterCell.AggregateResultList
        {
            get { return this.AggregateResultList; }
        }
        #endregion //IGridViewFooterCell
    }
}
