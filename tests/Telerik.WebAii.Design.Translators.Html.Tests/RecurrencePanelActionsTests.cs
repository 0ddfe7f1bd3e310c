using ArtOfTest.WebAii.Chromium.Tests;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Scheduler;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// A recurrence panel checkbox step, replayed on a box already in the step's Checked state, leaves it so.
    /// </summary>
    [Collection("Chromium")]
    public class RecurrencePanelActionsTests
    {
        private const string Page =
            "<html><body><input type='checkbox' id='monday' checked='checked' /></body></html>";

        private readonly ChromiumFixture _chromium;

        public RecurrencePanelActionsTests(TranslatorsFixture fixture)
        {
            _chromium = fixture.Chromium;
            _chromium.Browser.NavigateTo(_chromium.AddPage("recurrence.html", Page));
        }

        [Fact]
        public void A_checked_box_stays_checked_on_a_check_step()
        {
            Element monday = _chromium.Browser.Find.ById("monday");
            var step = new RecurrencePanelActions(monday, RecurrencePanelActionType.CheckBoxCheck, true, "monday");

            step.Execute(_chromium.Browser);

            Assert.Equal("true", _chromium.Browser.Actions.InvokeScript("String(document.getElementById('monday').checked)"));
        }
    }
}
