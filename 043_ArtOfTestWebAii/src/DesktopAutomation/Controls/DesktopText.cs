/*
 * Wraps a static text element; no pattern is bound, and its Text is the element's Name.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.Controls
{
	public class DesktopText : DesktopControl
	{
		protected override void InitControl(DesktopElement element)
		{
			ValidateControlType(50020, "Text");
		}

		public string Text
		{
			get
			{
				return element.Name;
			}
		}
	}
}
