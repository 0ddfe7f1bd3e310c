using ArtOfTest.WebAii.Chromium.Tests;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.PivotGrid;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// A pivot grid field's move from the rows into the first place of the filter zone, replayed on a page whose
    /// fields answer through client objects that the page stands in for ($find), drops the field at the start of
    /// the zone.
    /// </summary>
    [Collection("Chromium")]
    public class PivotGridDragDropTests
    {
        private const string Page =
            "<html><body>" +
            "<div id='RadPivotGrid1' class='RadPivotGrid RadPivotGrid_Default'><table><tr>" +
            "<td id='filters' class='rpgFilterZone' style='padding:20px'><span id='year' class='rpgFieldItem'>Year</span></td>" +
            "<td style='padding:20px'><span id='region' class='rpgFieldItem'>Region</span></td>" +
            "</tr></table></div>" +
            "<script>" +
            "var droppedOn = ''; document.addEventListener('mouseup', function (e) { droppedOn = e.target.id; });" +
            "function field(zoneType) { return { get_zoneIndex: function () { return 0; }, get_zoneType: function () { return zoneType; }," +
            " get_owner: function () { return { get_id: function () { return 'RadPivotGrid1'; } }; }, _isConfigurationPanelField: 'false' }; }" +
            "var clients = { year: field(1), region: field(8) };" +
            "function $find(id) { return clients[id]; }" +
            "</script>" +
            "</body></html>";

        private readonly ChromiumFixture _chromium;

        public PivotGridDragDropTests(TranslatorsFixture fixture)
        {
            _chromium = fixture.Chromium;
            _chromium.Browser.NavigateTo(_chromium.AddPage("pivotgrid.html", Page));
        }

        [Fact]
        public void A_field_moved_to_the_first_place_of_another_zone_drops_at_the_zones_start()
        {
            Element region = _chromium.Browser.Find.ById("region");
            var step = new DragDropFieldAction(region, "Region", 0, PivotGridFieldZoneType.Filter);

            step.Execute(_chromium.Browser);

            Assert.Equal("filters", _chromium.Browser.Actions.InvokeScript("droppedOn"));
        }
    }
}
