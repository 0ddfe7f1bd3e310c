/*
 * Wraps a data grid. The grid pattern is required and answers row, column and cell queries, while
 * the table and selection patterns are optional and may be null. Header lookups fall back to empty
 * arrays. Selection queries go through PatternActions.Selection, which receives the possibly null
 * selection pattern.
 */
using System.Linq;
using ArtOfTest.WebAii.DesktopAutomation.FindExpressions;
using ArtOfTest.WebAii.DesktopAutomation.Patterns;
using Interop.UIAutomationClient;

namespace ArtOfTest.WebAii.DesktopAutomation.Controls
{
	public class DesktopGrid : DesktopControl
	{
		private DesktopGridPattern gridPattern;
		private DesktopTablePattern tablePattern;
		private DesktopSelectionPattern selectionPattern;

		protected override void InitControl(DesktopElement element)
		{
			ValidateControlType(50028, "DataGrid");
			gridPattern = new DesktopGridPattern(element);
			// Table support is optional, so a grid without it still initializes, and its header
			// methods return empty arrays.
			tablePattern = CreateOrNull(() => new DesktopTablePattern(element));
			selectionPattern = CreateOrNull(() => new DesktopSelectionPattern(element));
		}

		public int RowCount
		{
			get
			{
				return gridPattern.RowCount;
			}
		}

		public int ColumnCount
		{
			get
			{
				return gridPattern.ColumnCount;
			}
		}

		public DesktopElement GetCellElement(int row, int column)
		{
			return gridPattern.GetCellElement(row, column);
		}

		public DesktopElement[] GetColumnHeaders()
		{
			return tablePattern?.GetColumnHeaders() ?? new DesktopElement[0];
		}

		public DesktopElement[] GetRowHeaders()
		{
			return tablePattern?.GetRowHeaders() ?? new DesktopElement[0];
		}

		public bool CanSelectMultiple
		{
			get
			{
				return PatternActions.Selection.CanSelectMultiple(selectionPattern);
			}
		}

		public bool IsSelectionRequired
		{
			get
			{
				return PatternActions.Selection.IsSelectionRequired(selectionPattern);
			}
		}

		public DesktopDataItem[] GetItems()
		{
			// Keeps only direct children whose control type equals the one DesktopDataItem
			// validates, so the As conversion is given only that type.
			return Element.Find.AllByMatch(elm => elm.ControlType == 50029, maxLevelDepth: 1)
				.Select(elm => elm.As<DesktopDataItem>()).ToArray();
		}
		public DesktopDataItem GetSelectedItem()
		{
			return PatternActions.Selection.FirstSelectedItem<DesktopDataItem>(selectionPattern);
		}

		public DesktopDataItem[] GetSelectedItems()
		{
			return PatternActions.Selection.AllSelectedItems<DesktopDataItem>(selectionPattern);
		}
	}
}
