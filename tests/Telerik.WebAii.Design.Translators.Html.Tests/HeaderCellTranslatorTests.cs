using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Chromium.Tests;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Grid;
using Telerik.WebAii.Design.Translators.Html.TreeList;
using Xunit;
using DesktopCommandType = ArtOfTest.Common.Design.DesktopCommandType;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// Commands recorded on a header cell (a th): a tree list header's drag, with the client's resize tooltip
    /// under the body, records the column's resize; a click on a grid header that allows column selection
    /// records the column's selection. The pages stand in for the client objects ($find).
    /// </summary>
    [Collection("Chromium")]
    public class HeaderCellTranslatorTests
    {
        private const string Page =
            "<html><body><form>" +
            "<div id='RadTreeList1' class='RadTreeList RadTreeList_Default'><table><thead><tr class='rtlHeader'>" +
            "<th id='name'>Name</th><th id='size'>Size</th></tr></thead></table></div>" +
            "<div id='RadGrid1' class='RadGrid RadGrid_Default'><table id='RadGrid1_ctl00' class='rgMasterTable'><thead><tr>" +
            "<th id='city' class='rgHeader'>City</th></tr></thead></table></div>" +
            "</form><span class='TreeListToolTip TreeListToolTip_Default'></span>" +
            "<script>" +
            "var column = { get_reorderable: function () { return true; }, get_resizable: function () { return true; }, get_width: function () { return 120; } };" +
            "var clients = { RadTreeList1: { Skin: 'Default', get_clientSettings: function () { return { _reordering: { _allowColumnsReorder: true } }; }," +
            " get_columns: function () { return [column, column]; } }," +
            " RadGrid1: { get_allowColumnSelection: function () { return true; } }, RadGrid1_ctl00: { get_name: function () { return 'Master'; } } };" +
            "function $find(id) { return clients[id]; }" +
            "</script>" +
            "</body></html>";

        private readonly ChromiumFixture _chromium;

        public HeaderCellTranslatorTests(TranslatorsFixture fixture)
        {
            _chromium = fixture.Chromium;
            _chromium.Browser.NavigateTo(_chromium.AddPage("headercells.html", Page));
        }

        [Fact]
        public void A_tree_list_header_cells_drag_records_its_resize()
        {
            Element name = _chromium.Browser.Find.ById("name");
            var drag = new HtmlCapturedCommand(new HtmlCommandType(DesktopCommandType.DragDrop), name, ActionPoint.Empty, null, ActionPoint.Empty, null, null, new DragDropWindowData());

            ActionDescriptor recorded;
            Assert.True(new TreeListHeaderCellTranslator().TranslateCommand(name, drag, out recorded));
            Assert.Equal(120, Assert.IsType<TreeListColumnsResizeAction>(recorded).ColumnWidth);
        }

        [Fact]
        public void A_click_on_a_grid_header_cell_records_the_columns_selection()
        {
            Element city = _chromium.Browser.Find.ById("city");

            ActionDescriptor recorded;
            Assert.True(new GridTableHeaderTranslator().TranslateCommand(city, RecordedClick.On(city), out recorded));
            Assert.Equal("City", Assert.IsType<SelectingCellsAction>(recorded).ColumnUniqueName);
        }
    }
}
