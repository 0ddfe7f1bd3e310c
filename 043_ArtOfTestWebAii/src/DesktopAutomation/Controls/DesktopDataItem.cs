/*
 * Wraps a data item whose selection state is read and changed through the selection-item pattern
 * bound at initialization; initialization throws for any other control type.
 */
using ArtOfTest.WebAii.DesktopAutomation.Patterns;

namespace ArtOfTest.WebAii.DesktopAutomation.Controls
{
	public class DesktopDataItem : DesktopControl
	{
		private DesktopSelectionItemPattern selectionItemPattern;

		protected override void InitControl(DesktopElement element)
		{
			ValidateControlType(50029, "DataItem");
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
