/*
 * Header row contract on IFrameworkElement, exposing its header cells and
 * DragHeaderCellToGroupPanel, which takes a cell by index where
 * IGridViewHeaderCell.DragToGroupPanel acts on the cell itself.
 */
using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common;

namespace Telerik.WebAii.Controls.Xaml
{
    public interface IGridViewHeaderRow : IFrameworkElement, ITargetElement
    {
        IList<IGridViewHeaderCell> HeaderCells { get; }
        void DragHeaderCellToGroupPanel(int cellIndex);
	}
}
