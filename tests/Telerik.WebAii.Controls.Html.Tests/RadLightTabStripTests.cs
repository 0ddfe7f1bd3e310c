using System.Linq;
using Xunit;

namespace Telerik.WebAii.Controls.Html.Tests
{
    // A tab strip (046) whose root tabs sit in the level-1 div and the children of the first one in the level-2 div.
    public partial class WebControlWrappersTests
    {
        private const string TabStripPage =
            "<html><body><div id='tabs' class='RadTabStrip RadTabStrip_Default'>" +
            "<div class='rtsLevel rtsLevel1'><ul class='rtsUL'>" +
            "<li id='one' class='rtsLI'><a class='rtsLink'>One</a></li><li class='rtsLI'><a class='rtsLink'>Two</a></li></ul></div>" +
            "<div class='rtsLevel rtsLevel2'><ul class='rtsUL'>" +
            "<li class='rtsLI'><a class='rtsLink'>One A</a></li><li class='rtsLI'><a class='rtsLink'>One B</a></li></ul></div>" +
            "</div></body></html>";

        [Fact]
        public void A_light_and_a_classic_tab_read_their_child_tabs_from_the_next_level()
        {
            Open("tabstrip.html", TabStripPage);

            Assert.Equal(new[] { "One A", "One B" }, _browser.Find.ById<RadLightTab>("one").Tabs.Select(tab => tab.InnerText));
            Assert.Equal(new[] { "One A", "One B" }, _browser.Find.ById<RadTab>("one").Tabs.Select(tab => tab.InnerText));
        }
    }
}
