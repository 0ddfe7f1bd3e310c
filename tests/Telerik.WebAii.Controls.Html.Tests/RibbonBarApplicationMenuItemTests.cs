using Xunit;

namespace Telerik.WebAii.Controls.Html.Tests
{
    // A ribbon's application menu (046) whose item "New" holds the items "Document" and "Sheet" in its popup, and the
    // client objects that the ribbon's get_applicationMenu() gives.
    public partial class WebControlWrappersTests
    {
        private const string RibbonBarApplicationMenuPage =
            "<html><body><form id='form1'><div id='ribbon' class='RadRibbonBar RadRibbonBar_Default'>" +
            "<div class='rrbMenu rrbApplicationMenu'><ul class='rrbMenuGroup'>" +
            "<li id='new' class='rrbMenuItem'><span class='rrbMIInner'>New</span><div class='rrbPopup rrbMenu'><ul>" +
            "<li id='document' class='rrbMenuItem'><span class='rrbMIInner'>Document</span></li>" +
            "<li id='sheet' class='rrbMenuItem'><span class='rrbMIInner'>Sheet</span></li></ul></div></li>" +
            "</ul></div></div></form>" +
            "<script>" +
            "function item(text, children) { return { get_text: function () { return text; }," +
            "  get_items: function () { return { getItem: function (i) { return children[i]; } }; } }; }" +
            "var menu = item('', [item('New', [item('Document', []), item('Sheet', [])])]);" +
            "window.$find = function (id) { return id === 'ribbon' ? { get_applicationMenu: function () { return menu; } } : null; };" +
            "</script></body></html>";

        [Fact]
        public void An_application_menu_item_finds_its_child_item_by_text()
        {
            Open("ribbonapplicationmenu.html", RibbonBarApplicationMenuPage);
            RibbonBarApplicationMenuItem item = _browser.Find.ById<RibbonBarApplicationMenuItem>("new");

            Assert.Equal("sheet", item.FindItemByText("Sheet").ID);
        }
    }
}
