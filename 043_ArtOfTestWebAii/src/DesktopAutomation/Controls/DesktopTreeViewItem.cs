/*
 * Wraps one tree node with a selection-item pattern and an expand/collapse pattern, both required
 * at initialization. Selection and expansion calls go straight to those patterns without waiting.
 * GetChildren searches one level down with MatchChildElement as the filter.
 */
using Interop.UIAutomationClient;
using ArtOfTest.WebAii.DesktopAutomation.FindExpressions;
using System.Linq;
using ArtOfTest.WebAii.DesktopAutomation.Patterns;

namespace ArtOfTest.WebAii.DesktopAutomation.Controls
{
	public class DesktopTreeViewItem : DesktopControl
	{
		private DesktopSelectionItemPattern selectionItemPattern;
		private DesktopExpandCollapsePattern expandCollapsePattern;

		protected override void InitControl(DesktopElement element)
		{
			ValidateControlType(50024, "TreeViewItem");
			selectionItemPattern = new DesktopSelectionItemPattern(element);
			expandCollapsePattern = new DesktopExpandCollapsePattern(element);
		}

		public bool IsSelected
		{
			get
			{
				return selectionItemPattern.IsSelected;
			}
		}

		public void Select()
		{
			selectionItemPattern.Select();
		}

		public void Deselect()
		{
			selectionItemPattern.Deselect();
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
		}

		public void Collapse()
		{
			expandCollapsePattern.Collapse();
		}

		private bool MatchChildElement(DesktopElement element)
		{
			// Accepts a candidate only when CompareElements returns 0 against this node's own
			// native element and the candidate offers the selection-item pattern; both tests run
			// for each element the search visits.
			return DesktopElement.Automation.CompareElements(element.NativeElement, Element.NativeElement) == 0 &&
				element.NativeElement.GetCurrentPattern((int)UIA_PatternIds.UIA_SelectionItemPatternId) is IUIAutomationSelectionItemPattern;
		}

		public DesktopTreeViewItem[] GetChildren()
		{
			return Element.Find.AllByMatch(MatchChildElement, maxLevelDepth: 1)
				.Select(elm => elm.As<DesktopTreeViewItem>()).ToArray();
		}
	}
}
