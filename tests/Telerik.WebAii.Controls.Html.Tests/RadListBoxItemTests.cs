using Xunit;

namespace Telerik.WebAii.Controls.Html.Tests
{
    // A list box (046) whose client items keep their state in the item's markup, as the library's items do.
    public partial class WebControlWrappersTests
    {
        private const string ListBoxPage =
            "<html><body><div id='list' class='RadListBox RadListBox_Default'><div class='rlbGroup'><ul class='rlbList'>" +
            "<li class='rlbItem rlbSelected'><input type='checkbox' class='rlbCheck' checked><span class='rlbText'>Ann</span></li>" +
            "</ul></div></div>" +
            "<script>" +
            "var li = document.querySelector('#list li'), box = li.querySelector('input'), text = li.querySelector('span');" +
            "var item = { get_selected: function () { return li.classList.contains('rlbSelected'); }," +
            "  set_selected: function (value) { li.classList.toggle('rlbSelected', value); }," +
            "  get_checked: function () { return box.checked; }, set_checked: function (value) { box.checked = value; }," +
            "  get_enabled: function () { return !li.classList.contains('rlbDisabled'); }," +
            "  set_enabled: function (value) { li.classList.toggle('rlbDisabled', !value); }," +
            "  get_text: function () { return text.textContent; }, set_text: function (value) { text.textContent = value; } };" +
            "window.$find = function (id) { return id === 'list' ? { get_items: function () { return { getItem: function () { return item; } }; } } : null; };" +
            "</script></body></html>";

        [Fact]
        public void An_item_is_deselected_unchecked_disabled_and_given_a_text_with_an_apostrophe()
        {
            Open("listbox.html", ListBoxPage);
            RadListBoxItem item = _browser.Find.ByExpression<RadListBoxItem>("class=~rlbItem");

            item.Selected = false;
            item.Checked = false;
            item.Enabled = false;
            item.Text = "Ann's";

            Assert.False(item.Selected);
            Assert.False(item.Checked);
            Assert.False(item.Enabled);
            Assert.Equal("Ann's", item.Text);
        }
    }
}
