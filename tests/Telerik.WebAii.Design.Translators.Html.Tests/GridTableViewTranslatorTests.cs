using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Chromium.Tests;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Grid;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// A click recorded on a grid's command bar: a button the translator knows no command for (here the batch
    /// editing "save changes" button) records no step, where an insert step would click "add new record".
    /// </summary>
    [Collection("Chromium")]
    public class GridTableViewTranslatorTests
    {
        private const string Page =
            "<html><body>" +
            "<table id='RadGrid1_ctl00' class='rgMasterTable'><thead><tr class='rgCommandRow'><td>" +
            "<table class='rgCommandTable'><tr><td><input type='button' id='RadGrid1_ctl00_ctl02_ctl00_SaveChangesButton' class='rgSave' /></td></tr></table>" +
            "</td></tr></thead></table>" +
            "</body></html>";

        private readonly ChromiumFixture _chromium;

        public GridTableViewTranslatorTests(TranslatorsFixture fixture)
        {
            _chromium = fixture.Chromium;
            _chromium.Browser.NavigateTo(_chromium.AddPage("gridcommands.html", Page));
        }

        [Fact]
        public void A_click_on_a_command_button_with_no_known_command_records_no_step()
        {
            Element table = _chromium.Browser.Find.ById("RadGrid1_ctl00");
            Element clicked = _chromium.Browser.Find.ById("RadGrid1_ctl00_ctl02_ctl00_SaveChangesButton");
            var command = RecordedClick.On(clicked);

            ActionDescriptor recorded;
            Assert.False(new GridTableViewTranslator().TranslateCommand(table, command, out recorded));
        }
    }
}
