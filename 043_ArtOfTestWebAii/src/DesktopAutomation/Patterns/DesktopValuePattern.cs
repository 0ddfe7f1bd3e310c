/*
 * Exposes an element's value pattern. Value and IsReadOnly read the native pattern's current
 * properties, with the integer read-only flag true when nonzero, and SetValue writes straight
 * through.
 */
using Interop.UIAutomationClient;

namespace ArtOfTest.WebAii.DesktopAutomation.Patterns
{
	public class DesktopValuePattern : DesktopPattern
	{
		private IUIAutomationValuePattern pattern;

		public DesktopValuePattern(DesktopElement element) : base(element)
		{
			pattern = GetNativePattern<IUIAutomationValuePattern>((int)UIA_PatternIds.UIA_ValuePatternId);
		}

		public string Value
		{
			get
			{
				return pattern.CurrentValue;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return pattern.CurrentIsReadOnly != 0;
			}
		}

		public void SetValue(string value)
		{
			pattern.SetValue(value);
		}

	}
}
