/*
 * Wraps a list view whose selection pattern is required at initialization. Selection questions go
 * to PatternActions.Selection with that pattern, and items are found by searching direct children
 * for the selection-item pattern.
 */
using System.Linq;
using Interop.UIAutomationClient;
using ArtOfTest.WebAii.DesktopAutomation.FindExpressions;
using ArtOfTest.WebAii.DesktopAutomation.Patterns;

namespace ArtOfTest.WebAii.DesktopAutomation.Controls
{
	public class DesktopListView : DesktopControl
	{
		private DesktopSelectionPattern selectionPattern;

		protected override void InitControl(DesktopElement element)
		{
			ValidateControlType(50008, "ListView");
			selectionPattern = new DesktopSelectionPattern(element);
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

		public DesktopListViewItem[] GetItems()
		{
			// Any direct child exposing the selection-item pattern is taken and converted with
			// As<DesktopListViewItem>; the filter checks the pattern, not the control type that
			// DesktopListViewItem validates.
			return Element.Find.AllByMatch(elm => elm.NativeElement.GetCurrentPattern((int)UIA_PatternIds.UIA_SelectionItemPatternId) is IUIAutomationSelectionItemPattern, maxLevelDepth: 1)
				.Select(elm => elm.As<DesktopListViewItem>()).ToArray();
		}
		public DesktopListViewItem GetSelectedItem()
		{
			return PatternActions.Selection.FirstSelectedItem<DesktopListViewItem>(selectionPattern);
		}

		public DesktopListViewItem[] GetSelectedItems()
		{
			return PatternActions.Selection.AllSelectedItems<DesktopListViewItem>(selectionPattern);
		}
	}
}
