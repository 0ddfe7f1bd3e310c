using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Chromium.Tests;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.ImageEditor;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// A click recorded in an image editor on an element outside its toolbar's anchors records no step.
    /// </summary>
    [Collection("Chromium")]
    public class ImageEditorTranslatorTests
    {
        private const string Page =
            "<html><body>" +
            "<div id='RadImageEditor1' class='RadImageEditor'><div id='canvas'>image</div>" +
            "<a class='rtbWrap riePrint' href='#'><span id='print'>Print</span></a></div>" +
            "</body></html>";

        private readonly ChromiumFixture _chromium;

        public ImageEditorTranslatorTests(TranslatorsFixture fixture)
        {
            _chromium = fixture.Chromium;
            _chromium.Browser.NavigateTo(_chromium.AddPage("imageeditor.html", Page));
        }

        [Fact]
        public void A_click_outside_the_toolbar_anchors_is_not_translated()
        {
            Element editor = _chromium.Browser.Find.ById("RadImageEditor1");
            Element clicked = _chromium.Browser.Find.ById("canvas");
            var command = RecordedClick.On(clicked);

            ActionDescriptor recorded;
            Assert.False(new RadImageEditorTranslator().TranslateCommand(editor, command, out recorded));
            Assert.Null(recorded);
        }
    }
}
