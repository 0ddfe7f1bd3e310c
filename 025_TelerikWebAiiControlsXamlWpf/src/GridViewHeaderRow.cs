/*
 * Wraps a grid header row. HeaderCells rebuilds its list on every read from the cells panel inside
 * the row's data cells presenter, keeping only header-cell children. DragHeaderCellToGroupPanel
 * drags one of them by its position in that list.
 */
using System;
using System.Collections.Generic;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using Telerik.WebAii.Controls.Xaml.GridView.GroupPanel;
using System.Linq;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	public class GridViewHeaderRow : ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsControl, Telerik.WebAii.Controls.Xaml.IGridViewHeaderRow
	{
		private IList<GridViewHeaderCell> headerCells;

		public IList<GridViewHeaderCell> HeaderCells
		{
			get
			{
				this.headerCells = new List<GridViewHeaderCell>();

				foreach (var item in this.CellPanel.Children)
				{
					// The tag is compared exactly in lower case, and other children of the panel
					// are skipped, so list positions can differ from child positions.
					if ("gridviewheadercell".Equals(item.XamlTag))
					{
						this.headerCells.Add(item.CastAs<GridViewHeaderCell>());
					}
				}

				return this.headerCells;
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
			this.headerCells = null;
		}

		public void DragHeaderCellToGroupPanel(int cellIndex)
		{            
			this.HeaderCells[cellIndex].DragToGroupPanel();
			// Refreshes the row after the cell's own refresh, so later HeaderCells reads see the
			// tree after the drop.
			this.Refresh();
		}

		#region IGridViewHeaderRow Members

		IList<IGridViewHeaderCell> IGridViewHeaderRow.HeaderCells
		{
			get
			{
				return this.HeaderCells.Select(c => (IGridViewHeaderCell)c).ToList();
			}
		}

		void IGridViewHeaderRow.DragHeaderCellToGroupPanel(int cellIndex)
		{
			this.DragHeaderCellToGroupPanel(cellIndex);
		}

		#endregion
	}
}
