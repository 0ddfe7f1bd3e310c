/*
 * Wraps the grid's insert row. Cells is rebuilt on each read from every child of the row's cells
 * panel, and CommitNewRow fills the row through the desktop keyboard and confirms it with Return.
 */
using System.Collections.Generic;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using System.Windows.Forms;
using System.Linq;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
	public class GridViewNewRow : ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsControl, Telerik.WebAii.Controls.Xaml.IGridViewNewRow
	{
		private IList<GridViewCell> cells;

		public IList<GridViewCell> Cells
		{
			get
			{
				IList<GridViewCell> cells = new List<GridViewCell>();

				foreach (var item in this.CellPanel.Children)
				{
					cells.Add(item.CastAs<GridViewCell>());
				}

				this.cells = cells;
				return this.cells;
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
			this.cells = null;
		}

		#region GridViewNewRow member functions

		public void CommitNewRow(string userInput)
		{
			// Typing happens only when the first cell is already in edit mode; otherwise just
			// Return is pressed.
			if (this.Cells[0].IsInEditMode)
			{
				// Fills all but the last cell: with 4 cells the loop types userInput and then Tab
				// three times. Cells is queried again on every loop check.
				for (int i = 0; i < this.Cells.Count - 1; i++)
				{                    
					this.Application.Desktop.KeyBoard.TypeText(userInput, 5);
					this.Application.Desktop.KeyBoard.KeyPress(Keys.Tab, 50);
				}
			}

			this.Application.Desktop.KeyBoard.KeyPress(Keys.Return, 50);
		}

		#endregion

		#region IGridViewNewRow Implementation

		void IGridViewNewRow.CommitNewRow(string userInput)
		{
			this.CommitNewRow(userInput);
		}

		IList<IGridViewCell> IGridViewNewRow.Cells
		{
			get
			{
				return this.Cells.Select(c => (IGridViewCell)c).ToList();
			}
		}
		#endregion
	}
}
