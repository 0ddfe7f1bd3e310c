using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Chromium.Tests;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Rating;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// A click recorded on a rating whose items hold an icon (in a span) and a label: the step
    /// records the clicked item's number, from the icon's grandparent or the label's parent.
    /// </summary>
    [Collection("Chromium")]
    public class RatingTranslatorTests
    {
        private const string Page =
            "<html><body>" +
            "<div id='RadRating1' class='RadRating'><ul>" +
            "<li><span><i id='icon1'></i></span><label id='label1'>1</label></li>" +
            "<li><span><i id='icon2'></i></span><label id='label2'>2</label></li>" +
            "<li><span><i id='icon3'></i></span><label id='label3'>3</label></li>" +
            "</ul></div>" +
            "</body></html>";

        private readonly ChromiumFixture _chromium;

        public RatingTranslatorTests(TranslatorsFixture fixture)
        {
            _chromium = fixture.Chromium;
            _chromium.Browser.NavigateTo(_chromium.AddPage("rating.html", Page));
        }

        [Theory]
        [InlineData("icon3", 3)]
        [InlineData("label2", 2)]
        [InlineData("label3", 3)]
        public void A_click_on_an_items_icon_or_label_records_that_items_number(string id, int expected)
        {
            Element rating = _chromium.Browser.Find.ById("RadRating1");
            Element clicked = _chromium.Browser.Find.ById(id);
            var command = RecordedClick.On(clicked);

            ActionDescriptor recorded;
            Assert.True(new RatingTranslator().TranslateCommand(rating, command, out recorded));

            Assert.Equal(expected, ((RatingClickAction)recorded).ItemNumber);
        }
    }
}
