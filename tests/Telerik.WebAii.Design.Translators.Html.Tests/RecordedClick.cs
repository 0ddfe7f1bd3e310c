using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// The command the recorder hands the translators for a click on an element: no offset, page or picture.
    /// </summary>
    internal static class RecordedClick
    {
        public static HtmlCapturedCommand On(Element clicked)
        {
            return new HtmlCapturedCommand(new HtmlCommandType(BrowserCommandType.Click), clicked, ActionPoint.Empty, null, ActionPoint.Empty, null, null, null);
        }
    }
}
