using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Chromium.Tests;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.AsyncUpload;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// A click recorded inside an upload on an element that is none of its file inputs or row
    /// buttons, such as a text without a name attribute, is left to the other translators.
    /// </summary>
    [Collection("Chromium")]
    public class AsyncUploadTranslatorTests
    {
        private const string Page =
            "<html><body>" +
            "<div id='RadAsyncUpload1' class='RadAsyncUpload RadUpload'><ul><li><span id='hint'>Select files</span></li></ul></div>" +
            "</body></html>";

        private readonly ChromiumFixture _chromium;

        public AsyncUploadTranslatorTests(TranslatorsFixture fixture)
        {
            _chromium = fixture.Chromium;
            _chromium.Browser.NavigateTo(_chromium.AddPage("asyncupload.html", Page));
        }

        [Fact]
        public void A_click_on_a_text_without_a_name_is_not_an_upload_step()
        {
            Element upload = _chromium.Browser.Find.ById("RadAsyncUpload1");
            Element clicked = _chromium.Browser.Find.ById("hint");
            var command = RecordedClick.On(clicked);

            ActionDescriptor recorded;
            Assert.False(new AsyncUploadTranslator().TranslateCommand(upload, command, out recorded));
        }
    }
}
