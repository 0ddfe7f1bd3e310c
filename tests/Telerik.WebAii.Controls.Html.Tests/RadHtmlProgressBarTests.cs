using Xunit;

namespace Telerik.WebAii.Controls.Html.Tests
{
    // A progress bar (046) whose client object shows its label in the bar.
    public partial class WebControlWrappersTests
    {
        private const string RadHtmlProgressBarPage =
            "<html><body><div id='bar' class='RadProgressBar RadProgressBar_Default'><span class='rpbLabel'></span></div>" +
            "<script>" +
            "var label = document.querySelector('#bar span');" +
            "var bar = { get_label: function () { return label.textContent; }, set_label: function (text) { label.textContent = text; } };" +
            "window.$find = function (id) { return id === 'bar' ? bar : null; };" +
            "</script></body></html>";

        [Fact]
        public void A_progress_bar_s_label_is_set_to_a_text()
        {
            Open("progressbar.html", RadHtmlProgressBarPage);
            RadHtmlProgressBar bar = _browser.Find.ById<RadHtmlProgressBar>("bar");

            bar.Label = "Uploading";

            Assert.Equal("Uploading", bar.Label);
        }
    }
}
