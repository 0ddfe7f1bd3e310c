using System.Linq;
using Xunit;

namespace Telerik.WebAii.Controls.Html.Tests
{
    // A combo box (046) with filtering on, in its form with its drop-down; the filter hides the items whose text
    // doesn't start with it, and a checked item's check box follows the client item.
    public partial class WebControlWrappersTests
    {
        private const string RadComboBoxPage =
            "<html><body><form id='form1'><div id='combo' class='RadComboBox RadComboBox_Default'><input class='rcbInput'></div>" +
            "<div id='combo_DropDown' class='RadComboBoxDropDown'><div class='rcbScroll'><ul class='rcbList'>" +
            "<li class='rcbItem'><input type='checkbox' class='rcbCheckBox' checked>Apple</li><li class='rcbItem'>Apricot</li>" +
            "<li class='rcbItem'>Banana</li></ul></div></div></form>" +
            "<script>" +
            "var items = [].map.call(document.querySelectorAll('#combo_DropDown li'), function (li) { var box = li.querySelector('input');" +
            "  return { get_visible: function () { return li.style.display !== 'none'; }," +
            "    get_checked: function () { return box.checked; }, set_checked: function (value) { box.checked = value; } }; });" +
            "function filter(text) { [].forEach.call(document.querySelectorAll('#combo_DropDown li'), function (li) {" +
            "  li.style.display = li.textContent.indexOf(text) === 0 ? '' : 'none'; }); }" +
            "var combo = { get_filter: function () { return 2; }, get_items: function () { return { getItem: function (i) { return items[i]; } }; } };" +
            "window.$find = function (id) { return id === 'combo' ? combo : null; };" +
            "</script></body></html>";

        [Fact]
        public void A_combo_box_s_visible_items_follow_a_changed_filter()
        {
            Open("combo.html", RadComboBoxPage);
            RadComboBox combo = _browser.Find.ById<RadComboBox>("combo");

            _browser.Actions.InvokeScript("filter('Ap')");
            Assert.Equal(2, combo.VisibleItems.Count);

            _browser.Actions.InvokeScript("filter('B')");
            Assert.Equal(new[] { "Banana" }, combo.VisibleItems.Select(item => item.InnerText));
        }

        [Fact]
        public void A_checked_combo_box_item_is_unchecked()
        {
            Open("combocheck.html", RadComboBoxPage);
            RadComboBoxItem apple = _browser.Find.ById<RadComboBox>("combo").Items[0];

            apple.Checked = false;

            Assert.False(apple.Checked);
        }
    }
}
