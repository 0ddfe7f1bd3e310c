using Xunit;

namespace Telerik.WebAii.Controls.Html.Tests
{
    // An editor (046) whose client object keeps the HTML it is given in its content area.
    public partial class WebControlWrappersTests
    {
        private const string EditorPage =
            "<html><body><div id='editor' class='RadEditor reWrapper'><div id='content'></div></div>" +
            "<script>" +
            "var content = document.getElementById('content');" +
            "var editor = { get_html: function () { return content.innerHTML; }, set_html: function (html) { content.innerHTML = html; } };" +
            "window.$find = function (id) { return id === 'editor' ? editor : null; };" +
            "</script></body></html>";

        [Fact]
        public void Markup_set_as_decoded_html_is_read_back_as_that_markup()
        {
            Open("editor.html", EditorPage);
            RadEditor editor = _browser.Find.ById<RadEditor>("editor");

            editor.DecodedHtml = "<b>bold</b>";

            Assert.Equal("<b>bold</b>", editor.DecodedHtml);
        }

        [Fact]
        public void Markup_with_an_apostrophe_and_a_line_break_set_as_html_or_clean_html_is_read_back_as_that_markup()
        {
            Open("editor.html", EditorPage);
            RadEditor editor = _browser.Find.ById<RadEditor>("editor");

            editor.Html = "<p>Ann's\nday</p>";
            Assert.Equal("<p>Ann's\nday</p>", editor.Html);

            editor.CleanHtml = "<p>Bob's\nday</p>";
            Assert.Equal("<p>Bob's\nday</p>", editor.CleanHtml);
        }
    }
}
