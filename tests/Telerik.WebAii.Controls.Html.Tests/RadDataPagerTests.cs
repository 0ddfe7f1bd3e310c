using Xunit;

namespace Telerik.WebAii.Controls.Html.Tests
{
    // A data pager (046) in lightweight rendering, whose page links hold their text without a span.
    public partial class WebControlWrappersTests
    {
        private const string LightweightPagerPage =
            "<html><body><div id='pager' class='RadDataPager RadDataPager_Default'><div class='rdpWrap rdpNumPart'>" +
            "<a href='#' onclick='document.title=\"prev\";return false'>...</a><a href='#'>11</a><a href='#'>12</a>" +
            "<a href='#' onclick='document.title=\"next\";return false'>...</a>" +
            "</div></div></body></html>";

        [Fact]
        public void The_next_and_previous_pages_links_of_a_lightweight_pager_are_clicked()
        {
            Open("lightpager.html", LightweightPagerPage);
            RadDataPager pager = _browser.Find.ById<RadDataPager>("pager");

            pager.NextPages();
            Assert.Equal("next", _browser.Actions.InvokeScript("document.title"));

            pager.PreviousPages();
            Assert.Equal("prev", _browser.Actions.InvokeScript("document.title"));
        }
    }
}
