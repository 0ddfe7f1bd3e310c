using System.Linq;
using Xunit;

namespace Telerik.WebAii.Controls.Html.Tests
{
    // A tree list (046) whose first row is in edit mode, and the client object that $find gives.
    public partial class WebControlWrappersTests
    {
        private const string TreeListPage =
            "<html><body><div id='list' class='RadTreeList RadTreeList_Default'><table><tbody>" +
            "<tr id='list_ctl00_0' class='rtlR rtlREdit'><td>Ann</td></tr>" +
            "<tr id='list_ctl00_1' class='rtlR'><td>Bob</td></tr></tbody></table></div>" +
            "<script>window.$find = function (id) { return id === 'list' ? { get_dataItems: function () { return []; } } : null; };</script>" +
            "</body></html>";

        [Fact]
        public void A_tree_list_s_edited_items_follow_a_row_put_into_edit_mode_after_they_were_read()
        {
            Open("treelist.html", TreeListPage);
            RadTreeList list = _browser.Find.ById<RadTreeList>("list");
            Assert.Equal(new[] { "list_ctl00_0" }, list.EditedItems.Select(item => item.ID));

            _browser.Actions.InvokeScript("document.getElementById('list_ctl00_1').className = 'rtlR rtlREdit'");
            list.Refresh();

            Assert.Equal(new[] { "list_ctl00_0", "list_ctl00_1" }, list.EditedItems.Select(item => item.ID));
        }
    }
}
