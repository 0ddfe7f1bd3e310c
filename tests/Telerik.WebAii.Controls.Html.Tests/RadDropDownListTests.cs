using Xunit;

namespace Telerik.WebAii.Controls.Html.Tests
{
    // A drop-down list (046) with its first item selected; the client item shows its text in the list's input.
    public partial class WebControlWrappersTests
    {
        private const string RadDropDownListPage =
            "<html><body><div id='fruit' class='RadDropDownList RadDropDownList_Default'><span class='rddlInner'>" +
            "<span class='rddlFakeInput'>Apple</span><span class='rddlIcon'></span></span></div>" +
            "<script>" +
            "var input = document.querySelector('#fruit .rddlFakeInput');" +
            "var selected = { get_index: function () { return 0; }, get_text: function () { return input.textContent; }," +
            "  set_text: function (text) { input.textContent = text; } };" +
            "var list = { get_selectedItem: function () { return selected; } };" +
            "window.$find = function (id) { return id === 'fruit' ? list : null; };" +
            "</script></body></html>";

        [Fact]
        public void The_text_of_a_drop_down_list_s_selected_item_is_set()
        {
            Open("dropdownlist.html", RadDropDownListPage);
            RadDropDownList list = _browser.Find.ById<RadDropDownList>("fruit");

            list.Text = "Pear";

            Assert.Equal("Pear", list.Text);
        }
    }
}
