/*
 * Wraps a checkbox through its toggle pattern, bound when the element is assigned; state reads and
 * Toggle both go to that pattern.
 */
using ArtOfTest.WebAii.DesktopAutomation.Patterns;

namespace ArtOfTest.WebAii.DesktopAutomation.Controls
{
	public class DesktopCheckBox : DesktopControl
	{
		private DesktopTogglePattern togglePattern;

		protected override void InitControl(DesktopElement element)
		{
			ValidateControlType(50002, "Checkbox");
			togglePattern = new DesktopTogglePattern(element);
		}

		public bool Checked
		{
			get
			{
				// Only the On state counts as checked, so any other toggle state reads false.
				return togglePattern.State == ToggleState.On;
			}
		}

		public ToggleState State
		{
			get
			{
				return togglePattern.State;
			}
		}

		public void Toggle()
		{
			togglePattern.Toggle();
		}
	}
}
