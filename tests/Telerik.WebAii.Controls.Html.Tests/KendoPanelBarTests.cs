using System.Linq;
using Telerik.TestingFramework.Controls.KendoUI;
using Telerik.TestingFramework.Controls.KendoUI.Angular.PanelBar;
using Xunit;

namespace Telerik.WebAii.Controls.Html.Tests
{
    // Panel bars: a jQuery widget (058) whose first panel's content holds another panel bar, reached through the
    // widget's client object that $(...).data(...) gives; and an Angular component (059) whose first item shows a
    // child item once its header is clicked, as the component renders it.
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

        private const string AngularPanelBarPage =
            "<html><body><kendo-panelbar id='bar'>" +
            "<kendo-panelbar-item id='one'><span class='k-link'>One</span></kendo-panelbar-item>" +
            "<kendo-panelbar-item><span class='k-link'>Two</span></kendo-panelbar-item></kendo-panelbar>" +
            "<script>" +
            "var one = document.getElementById('one');" +
            "one.firstChild.addEventListener('click', function () { one.className = 'k-state-expanded';" +
            "  one.insertAdjacentHTML('beforeend', '<kendo-panelbar-item><span class=\"k-link\">One A</span></kendo-panelbar-item>'); });" +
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

        [Fact]
        public void An_angular_panel_bar_s_visible_panels_follow_an_item_expanded_after_they_were_read()
        {
            Open("angularpanelbar.html", AngularPanelBarPage);
            KendoAngularPanelBar bar = _browser.Find.ById<KendoAngularPanelBar>("bar");
            Assert.Equal(2, bar.AllVisiblePanelsCount);

            bar.AllVisiblePanels[0].Expand();
            bar.Refresh();

            Assert.Equal(3, bar.AllVisiblePanelsCount);
        }
    }
}
