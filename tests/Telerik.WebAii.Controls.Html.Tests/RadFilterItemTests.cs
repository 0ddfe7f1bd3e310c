using Xunit;

namespace Telerik.WebAii.Controls.Html.Tests
{
    // A filter (046) whose root group holds two expressions; each item's id ends in its hierarchical index.
    public partial class WebControlWrappersTests
    {
        private const string RadFilterPage =
            "<html><body><div id='filter' class='RadFilter RadFilter_Default'><ul>" +
            "<li id='filter__0'><div class='rfDiv'><span></span><span><a class='rfGroupOp'>And</a></span></div><ul>" +
            "<li id='filter__0_0'><div class='rfDiv'><span></span><span><a class='rfField'>Name</a></span></div></li>" +
            "<li id='filter__0_1'><div class='rfDiv'><span></span><span><a class='rfField'>Age</a></span></div></li>" +
            "</ul></li></ul></div>" +
            "<script>window.$find = function (id) { return id === 'filter' ? { get_renderMode: function () { return 1; } } : null; };</script>" +
            "</body></html>";

        [Fact]
        public void A_nested_filter_item_s_index_is_its_place_in_its_group()
        {
            Open("filter.html", RadFilterPage);

            Assert.Equal(1, _browser.Find.ById<RadFilterItem>("filter__0_0").ItemIndex);
            Assert.Equal(2, _browser.Find.ById<RadFilterItem>("filter__0_1").ItemIndex);
        }
    }
}
