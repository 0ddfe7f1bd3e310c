using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Chromium.Tests;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestStudio.Translators.KendoUI.Calendar;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// A click recorded on a calendar element outside the calendar's tables (the footer's link):
    /// no calendar step is recorded.
    /// </summary>
    [Collection("Chromium")]
    public class KendoCalendarTranslatorTests
    {
        private const string Page =
            "<html><body>" +
            "<div id='calendar' data-role='calendar'><div class='k-footer'><a id='today' class='k-link k-nav-today'>Today</a></div></div>" +
            "</body></html>";

        private readonly ChromiumFixture _chromium;

        public KendoCalendarTranslatorTests(TranslatorsFixture fixture)
        {
            _chromium = fixture.Chromium;
            _chromium.Browser.NavigateTo(_chromium.AddPage("calendar.html", Page));
        }

        [Fact]
        public void A_click_on_the_footer_link_records_no_calendar_step()
        {
            Element calendar = _chromium.Browser.Find.ById("calendar");
            Element clicked = _chromium.Browser.Find.ById("today");
            var command = RecordedClick.On(clicked);

            ActionDescriptor recorded;
            Assert.False(new KendoUICalendarTranslator().TranslateCommand(calendar, command, out recorded));
            Assert.Null(recorded);
        }
    }
}
