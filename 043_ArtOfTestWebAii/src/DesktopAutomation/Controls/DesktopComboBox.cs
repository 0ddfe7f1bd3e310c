/*
 * Wraps a combo box. The expand/collapse pattern is required, while the selection and value
 * patterns are optional and left null when the element doesn't provide them. Expand and Collapse
 * poll until the state changes and then pause. The select methods expand the list before searching
 * its items and selecting one.
 */
using System.Threading;
using System.Linq;
using Interop.UIAutomationClient;
using ArtOfTest.WebAii.DesktopAutomation.Patterns;
using ArtOfTest.WebAii.DesktopAutomation.FindExpressions;

namespace ArtOfTest.WebAii.DesktopAutomation.Controls
{
	public class DesktopComboBox : DesktopControl
	{
		private DesktopExpandCollapsePattern expandCollapsePattern;
		private DesktopSelectionPattern selectionPattern;
		private DesktopValuePattern valuePattern;

		protected override void InitControl(DesktopElement element)
		{
			ValidateControlType(50003, "ComboBox");
			expandCollapsePattern = new DesktopExpandCollapsePattern(element);

			// CreateOrNull swallows any constructor failure, so each member that uses these two
			// patterns checks for null.
			selectionPattern = CreateOrNull(() => new DesktopSelectionPattern(element));
			valuePattern = CreateOrNull(() => new DesktopValuePattern(element));
		}

		public string Value
		{
			get
			{
				return valuePattern?.Value;
			}
		}

		public bool IsCollapsed
		{
			get
			{
				return expandCollapsePattern.IsCollapsed;
			}
		}

		public void Expand()
		{
			expandCollapsePattern.Expand();
			// WaitFor polls with its default delay 500 and timeout 2500; its result is ignored, so
			// Expand goes on to the fixed pause either way.
			WaitFor(() => !IsCollapsed);
			Thread.Sleep(500);
		}

		public void Collapse()
		{
			expandCollapsePattern.Collapse();
			WaitFor(() => IsCollapsed);
			Thread.Sleep(500);
		}

		public bool CanSelectMultiple
		{
			get
			{
				return selectionPattern?.CanSelectMultiple ?? false;
			}
		}

		public bool IsSelectionRequired
		{
			get
			{
				return selectionPattern?.IsSelectionRequired ?? false;
			}
		}

		public DesktopListViewItem[] GetItems()
		{
			// Searches two levels deep, so items one level below a direct child are found as well;
			// any element offering the selection-item pattern counts.
			return Find.AllByMatch(elm => elm.NativeElement.GetCurrentPattern((int)UIA_PatternIds.UIA_SelectionItemPatternId) is IUIAutomationSelectionItemPattern, maxLevelDepth: 2)
				.Select(elm => elm.As<DesktopListViewItem>()).ToArray();
		}
		public DesktopListViewItem GetSelectedItem()
		{
			return selectionPattern?.FirstSelectedItem()?.As<DesktopListViewItem>();
		}

		public DesktopListViewItem[] GetSelectedItems()
		{
			return selectionPattern?.AllSelectedItems().Select(elm => elm.As<DesktopListViewItem>()).ToArray();
		}

		public void SelectByIndex(int index)
		{
			Expand();
			// The index refers to the items found after expanding; an index outside that array
			// throws IndexOutOfRangeException.
			GetItems()[index].Select();
			Thread.Sleep(500);
		}

		public void SelectByValue(string value)
		{
			Expand();
			// Matches the item's Name exactly; First throws InvalidOperationException when no item
			// has that name.
			GetItems().First(itm => itm.Element.Name == value).Select();
			Thread.Sleep(500);
		}
	}
}
