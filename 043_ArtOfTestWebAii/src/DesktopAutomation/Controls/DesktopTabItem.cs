/*
 * Wraps a single tab, checked for the tab-item control type, so it can be selected or queried for
 * selection through the selection-item pattern.
 */
using ArtOfTest.WebAii.DesktopAutomation.Patterns;

namespace ArtOfTest.WebAii.DesktopAutomation.Controls
{
	public class DesktopTabItem : DesktopControl
	{
		private DesktopSelectionItemPattern selectionItemPattern;

		protected override void InitControl(DesktopElement element)
		{
			ValidateControlType(50019, "TabItem");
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
	}
}
