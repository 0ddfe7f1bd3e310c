using ArtOfTest.WebAii.Chromium.Tests;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Window;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// A window step whose action is Show shows the window when replayed.
    /// </summary>
    [Collection("Chromium")]
    public class WindowActionTests
    {
        private const string Page =
            "<html><body>" +
            "<div id='RadWindowWrapper_Window1' class='RadWindow RadWindow_Default'></div>" +
            "<script>var shown = ''; function $find(id) { return { show: function () { shown = id; } }; }</script>" +
            "</body></html>";

        private readonly ChromiumFixture _chromium;

        public WindowActionTests(TranslatorsFixture fixture)
        {
            _chromium = fixture.Chromium;
            _chromium.Browser.NavigateTo(_chromium.AddPage("window.html", Page));
        }

        [Fact]
        public void A_show_step_shows_the_window()
        {
            Element window = _chromium.Browser.Find.ById("RadWindowWrapper_Window1");
            var step = new WindowAction(window, WindowActionType.Show);

            step.Execute(_chromium.Browser);

            Assert.Equal("Window1", _chromium.Browser.Actions.InvokeScript("shown"));
        }
    }
}
