/*
 * The top-level pivot grid. It finds the rows, columns and cells host panels by template part name
 * and caches each one.
 */
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
	public class RadPivotGrid : Control,IRadPivotGrid
	{
		private IRadPivotGridPanel rowsPanel;
		private IRadPivotGridPanel columnsPanel;
		private IRadPivotCellPanel cellPanel;

		public RadPivotGrid()
		{
		}

		public override string XamlTag
		{
			get
			{
				return "radpivotgrid";
			}
		}

		public IRadPivotGridPanel RowsPanel
		{
			get
			{
				// Each panel is found on first access and reused after that, so the same panel
				// object and its cached lists are returned.
				if(rowsPanel == null)
				    rowsPanel = Find.ByName("PART_RowsHost").As<RadPivotGridPanel>();
				return rowsPanel;
			}
		}

		public IRadPivotGridPanel ColumnsPanel
		{
			get
			{
				if(columnsPanel == null)
				    columnsPanel = Find.ByName("PART_ColumnsHost").As<RadPivotGridPanel>();
				return columnsPanel;
			}
		}

		public IRadPivotCellPanel CellsPanel
		{
			get
			{
				if(cellPanel == null)
				    cellPanel = Find.ByName("PART_CellsHost").As<RadPivotCellPanel>();
				return cellPanel;
			}
		}
	}
}
