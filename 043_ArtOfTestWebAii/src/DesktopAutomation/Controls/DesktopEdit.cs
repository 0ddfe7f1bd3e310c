/*
 * Wraps an edit box. Text reads and writes go through the value pattern, and IsReadOnly reports
 * that pattern's flag.
 */
using ArtOfTest.WebAii.DesktopAutomation.Patterns;
using ArtOfTest.WebAii.DesktopAutomation.FindExpressions;

namespace ArtOfTest.WebAii.DesktopAutomation.Controls
{
	public class DesktopEdit : DesktopControl
	{
		private DesktopValuePattern valuePattern;

		protected override void InitControl(DesktopElement element)
		{
			ValidateControlType(50004, "Edit");
			valuePattern = new DesktopValuePattern(element);
		}

		public bool IsReadOnly
		{
			get
			{
				return valuePattern.IsReadOnly;
			}
		}

		public string Text
		{
			get
			{
				return valuePattern.Value;
			}
			set
			{
				// Sets the value through the pattern's SetValue call rather than by typing
				// keystrokes.
				valuePattern.SetValue(value);
			}
		}
	}
}
