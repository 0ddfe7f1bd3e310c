/*
 * Wraps a button. Initialization checks its control type and binds the invoke pattern, and Press
 * invokes it and then blocks the calling thread.
 */
using System.Threading;
using ArtOfTest.WebAii.DesktopAutomation.Patterns;

namespace ArtOfTest.WebAii.DesktopAutomation.Controls
{
	public class DesktopButton : DesktopControl
	{
		private DesktopInvokePattern pattern;

		protected override void InitControl(DesktopElement element)
		{
			ValidateControlType(50000, "Button");
			pattern = new DesktopInvokePattern(element);
		}

		public void Press(int delay = 250)
		{
			pattern.Invoke();
			// Blocks for delay (250 by default) after invoking, so the application has time to
			// react before the caller goes on.
			Thread.Sleep(delay);
		}
	}
}
