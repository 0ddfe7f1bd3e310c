/*
 * Wraps a radio button through the selection-item pattern. It can be selected and queried, but
 * unlike the list and tree items it offers no Deselect.
 */
using ArtOfTest.WebAii.DesktopAutomation.Patterns;

namespace ArtOfTest.WebAii.DesktopAutomation.Controls
{
	public class DesktopRadioButton : DesktopControl
	{
		private DesktopSelectionItemPattern selectionItemPattern;

		protected override void InitControl(DesktopElement element)
		{
			ValidateControlType(50013, "RadioButton");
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
