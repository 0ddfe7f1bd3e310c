using System.Linq;
using Telerik.TestingFramework.Controls.KendoUI;
using Xunit;

namespace Telerik.WebAii.Controls.Html.Tests
{
    // Panel bars: a jQuery widget (058) whose first panel's content holds another panel bar, reached through the
    // widget's client object that $(...).data(...) gives.
    public partial class WebControlWrappersTests
    {
        private const string KendoPanelBarPage =
            "<html><body><ul id='bar' data-role='panelbar'>" +
            "<li class='k-item'><span class='k-link'>One</span>" +
            "<div class='k-content'><ul data-role='panelbar'><li class='k-item'><span class='k-link'>Inner</span></li></ul></div></li>" +
            "<li class='k-item'><span class='k-link'>Two</span></li></ul>" +
            "<script>" +
            "var bar = { expand: function (li) { li.className += ' k-state-active'; } };" +
            "window.$ = function (selector) { var m = /^li:eq\\((\\d+)\\)$/.exec(selector);" +
            "  return m ? document.getElementsByTagName('li')[m[1]] : { data: function () { return bar; } }; };" +
            "</script></body></html>";

        [Fact]
        public void A_jquery_panel_after_a_panel_holding_a_nested_panel_bar_is_expanded_itself()
        {
            Open("kendopanelbar.html", KendoPanelBarPage);
            KendoPanelBar bar = _browser.Find.ById<KendoPanelBar>("bar");

            bar.AllPanels[2].Expand();
            bar.Refresh();

            Assert.Equal(new[] { "Two" }, bar.AllPanels.Where(panel => panel.Expanded).Select(panel => panel.PanelTitle));
        }
    }
}
