using System.Linq;
using Xunit;

namespace Telerik.WebAii.Controls.Html.Tests
{
    // A tab strip (046) whose root tabs sit in the level-1 div and the children of each root tab in a level-2 div of
    // their own, and the client objects of the strip and its tabs, each tab knowing its parent.
    public partial class WebControlWrappersTests
    {
        private const string TabStripPage =
            "<html><body><div id='tabs' class='RadTabStrip RadTabStrip_Default'>" +
            "<div class='rtsLevel rtsLevel1'><ul class='rtsUL'>" +
            "<li id='one' class='rtsLI'><a class='rtsLink'>One</a></li><li id='two' class='rtsLI'><a class='rtsLink'>Two</a></li></ul></div>" +
            "<div class='rtsLevel rtsLevel2'><ul class='rtsUL'>" +
            "<li class='rtsLI'><a class='rtsLink'>One A</a></li><li class='rtsLI'><a class='rtsLink'>One B</a></li></ul></div>" +
            "<div class='rtsLevel rtsLevel2' style='display:none'><ul class='rtsUL'>" +
            "<li class='rtsLI'><a class='rtsLink'>Two A</a></li></ul></div>" +
            "</div>" +
            "<script>" +
            "var strip = { _extractItemFromDomElement: function (li) { return li._item; } };" +
            "function tab(li, parent) { return li._item = { get_parent: function () { return parent; } }; }" +
            "var li = document.querySelectorAll('#tabs li'), one = tab(li[0], strip), two = tab(li[1], strip);" +
            "tab(li[2], one); tab(li[3], one); tab(li[4], two);" +
            "window.$find = function (id) { return id === 'tabs' ? strip : null; };" +
            "</script></body></html>";

        [Fact]
        public void A_light_and_a_classic_tab_read_their_child_tabs_from_the_next_level()
        {
            Open("tabstrip.html", TabStripPage);

            Assert.Equal(new[] { "One A", "One B" }, _browser.Find.ById<RadLightTab>("one").Tabs.Select(tab => tab.InnerText));
            Assert.Equal(new[] { "One A", "One B" }, _browser.Find.ById<RadTab>("one").Tabs.Select(tab => tab.InnerText));
        }

        [Fact]
        public void A_tab_reads_its_own_child_tabs_when_a_tab_before_it_has_child_tabs_too()
        {
            Open("tabstrip.html", TabStripPage);

            Assert.Equal(new[] { "Two A" }, _browser.Find.ById<BaseTab>("two").Tabs.Select(tab => tab.InnerText));
            Assert.Equal(new[] { "Two A" }, _browser.Find.ById<RadLightTab>("two").Tabs.Select(tab => tab.InnerText));
            Assert.Equal(new[] { "Two A" }, _browser.Find.ById<RadTab>("two").Tabs.Select(tab => tab.InnerText));
        }
    }
}
