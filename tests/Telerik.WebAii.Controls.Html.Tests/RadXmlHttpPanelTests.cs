using Xunit;

namespace Telerik.WebAii.Controls.Html.Tests
{
    // An XmlHttpPanel (046) whose client object puts the HTML it is given into its element.
    public partial class WebControlWrappersTests
    {
        private const string XmlHttpPanelPage =
            "<html><body><div id='panel' class='RadXmlHttpPanel'></div>" +
            "<script>" +
            "var element = document.getElementById('panel');" +
            "var panel = { _element: element, set_html: function (html) { element.innerHTML = html; } };" +
            "window.$find = function (id) { return id === 'panel' ? panel : null; };" +
            "</script></body></html>";

        [Fact]
        public void Markup_with_an_apostrophe_and_a_line_break_set_as_a_panel_s_html_is_read_back_as_that_markup()
        {
            Open("xmlhttppanel.html", XmlHttpPanelPage);
            RadXmlHttpPanel panel = _browser.Find.ById<RadXmlHttpPanel>("panel");

            panel.Html = "<p>Ann's\nday</p>";

            Assert.Equal("<p>Ann's\nday</p>", panel.Html);
        }
    }
}
