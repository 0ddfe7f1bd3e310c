/*
 * Wraps a tree view with a required selection pattern. Root items are found by a search for
 * elements offering the selection-item pattern. GetRoot returns the first of them, or null when
 * there is none, and selected items are resolved through PatternActions.Selection.
 */
using System.Linq;
using Interop.UIAutomationClient;
using ArtOfTest.WebAii.DesktopAutomation.FindExpressions;
using ArtOfTest.WebAii.DesktopAutomation.Patterns;

namespace ArtOfTest.WebAii.DesktopAutomation.Controls
{
	public class DesktopTreeView : DesktopControl
	{
		private DesktopSelectionPattern selectionPattern;

		protected override void InitControl(DesktopElement element)
		{
			ValidateControlType(50023, "TreeView");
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

		public DesktopTreeViewItem[] GetRootItems()
		{
			return Element.Find.AllByMatch(elm => elm.NativeElement.GetCurrentPattern((int)UIA_PatternIds.UIA_SelectionItemPatternId) is IUIAutomationSelectionItemPattern, 1)
				.Select(elm => elm.As<DesktopTreeViewItem>()).ToArray();
		}
		public DesktopTreeViewItem GetRoot()
		{
			// Repeats the root search and takes the first wrapped match; an empty result gives
			// null rather than throwing.
			return Element.Find.AllByMatch(elm => elm.NativeElement.GetCurrentPattern((int)UIA_PatternIds.UIA_SelectionItemPatternId) is IUIAutomationSelectionItemPattern, 1)
				.Select(elm => elm.As<DesktopTreeViewItem>()).FirstOrDefault();
		}
		public DesktopTreeViewItem GetSelectedItem()
		{
			return PatternActions.Selection.FirstSelectedItem<DesktopTreeViewItem>(selectionPattern);
		}

		public DesktopTreeViewItem[] GetSelectedItems()
		{
			return PatternActions.Selection.AllSelectedItems<DesktopTreeViewItem>(selectionPattern);
		}
	}
}
