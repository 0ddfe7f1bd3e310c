using System;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Chromium.Tests;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Calendar;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// A click recorded on the link that a time view cell holds records the cell's time.
    /// </summary>
    [Collection("Chromium")]
    public class TimeViewTranslatorTests
    {
        private const string Page =
            "<html><body>" +
            "<div id='RadTimeView1_timeView'><table><tr><td><a id='one' href='#'>1:00 PM</a></td></tr></table></div>" +
            "<script>function $find(id) { return { get_culture: function () { return 'en-US'; }," +
            " get_timeFormat: function () { return 'h:mm tt'; } }; }</script>" +
            "</body></html>";

        private readonly ChromiumFixture _chromium;

        public TimeViewTranslatorTests(TranslatorsFixture fixture)
        {
            _chromium = fixture.Chromium;
            _chromium.Browser.NavigateTo(_chromium.AddPage("timeview.html", Page));
        }

        [Fact]
        public void A_click_on_the_link_in_a_time_cell_records_its_time()
        {
            Element timeView = _chromium.Browser.Find.ById("RadTimeView1_timeView");
            Element link = _chromium.Browser.Find.ById("one");
            var command = RecordedClick.On(link);

            ActionDescriptor recorded;
            Assert.True(new TimeViewTranslator().TranslateCommand(timeView, command, out recorded));

            Assert.Equal(new TimeSpan(13, 0, 0), ((TimeViewSelectionDescriptor)recorded).SelectedTime.TimeOfDay);
        }
    }
}
