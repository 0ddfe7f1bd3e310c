/*
 * Wraps a progress bar for reading only. Value, Minimum and Maximum are read from the range-value
 * pattern on each access, and nothing here sets them.
 */
using ArtOfTest.WebAii.DesktopAutomation.Patterns;

namespace ArtOfTest.WebAii.DesktopAutomation.Controls
{
	public class DesktopProgressBar : DesktopControl
	{
		private DesktopRangeValuePattern pattern;

		protected override void InitControl(DesktopElement element)
		{
			ValidateControlType(50012, "ProgressBar");
			pattern = new DesktopRangeValuePattern(element);
		}

		public double Value
		{
			get
			{
				return pattern.Value;
			}
		}

		public double Minimum
		{
			get
			{
				return pattern.Minimum;
			}
		}

		public double Maximum
		{
			get
			{
				return pattern.Maximum;
			}
		}
	}
}
