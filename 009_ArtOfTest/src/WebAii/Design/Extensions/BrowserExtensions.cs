/*
 * Tags a browser's frame both as a testStudioTag DOM attribute and on its FrameInfo; browsers
 * without a frame element are skipped.
 */
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Design.Extensions
{
	public static class BrowserExtensions
	{
		public static void TagFrame(this Browser browser, string tag)
		{
			if (browser.FrameElement == null)
			{
				return;
			}

			HtmlControl htmlControl = browser.FrameElement.As<HtmlControl>();
			if (htmlControl != null)
			{
				// Backslashes are escaped before quotes so the quote escapes aren't doubled; a
				// null tag interpolates as empty.
				string escapedTag = tag?.Replace("\\", "\\\\").Replace("'", "\\'");
				htmlControl.CallMethod(
					$"setAttribute('testStudioTag', '{escapedTag}')");
			}

			if(browser.FrameInfo != null)
			{
				browser.FrameInfo.TestStudioTag = tag;
			}
		}
	}
}
