/*
 * Wraps a list item for selection. After its control type is checked, Select, Deselect and
 * IsSelected all go through the bound selection-item pattern.
 */
using ArtOfTest.WebAii.DesktopAutomation.Patterns;

namespace ArtOfTest.WebAii.DesktopAutomation.Controls
{
	public class DesktopListViewItem : DesktopControl
	{
		private DesktopSelectionItemPattern selectionItemPattern;

		protected override void InitControl(DesktopElement element)
		{
			ValidateControlType(50007, "ListBoxItem");
			selectionItemPattern = new DesktopSelectionItemPattern(element);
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
	}
}
