using System;
using System.Linq;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Chromium.Tests;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Button;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// The quick tasks menu over a checked toggle RadButton whose client object the page's $find stands in for.
    /// </summary>
    [Collection("Chromium")]
    public class ButtonTranslatorTests
    {
        private const string Page =
            "<html><body>" +
            "<a id='RadButton1' class='RadButton RadButton_Default rbToggleButton' href='#'><span class='rbText'>Save</span></a>" +
            "<script>" +
            "var clients = { RadButton1: { get_checked: function () { return true; }, get_autoPostBack: function () { return false; }," +
            " get_text: function () { return 'Save'; }, get_buttonType: function () { return 2; }, get_toggleType: function () { return 1; }," +
            " get_selectedToggleStateIndex: function () { return 0; } } };" +
            "function $find(id) { return clients[id]; }" +
            "</script>" +
            "</body></html>";

        private readonly ChromiumFixture _chromium;

        public ButtonTranslatorTests(TranslatorsFixture fixture)
        {
            _chromium = fixture.Chromium;
            _chromium.Browser.NavigateTo(_chromium.AddPage("button.html", Page));
        }

        // Job: the recorder's translation manager identifies the button by the button group's translator, which
        // offers the button's quick tasks; the checked one reads the button's state, and its step passes on the page.
        [Fact]
        public void The_button_group_identifies_the_button_and_its_checked_quick_task_reads_the_state()
        {
            Element button = _chromium.Browser.Find.ById("RadButton1");
            TranslatorMatch match = TranslationManager.CreateTranslationManager().MatchTranslator(button, TranslatorSupportTypes.Verification);

            Assert.IsType<ButtonTranslatorsGroup>(match.Group);
            IQuickTask[] offered = match.Translator.VerificationProvider.GetVerifications()
                .Select(t => (AutomationDescriptor)Activator.CreateInstance(t))
                .Where(d => d.HasQuickTasks)
                .SelectMany(d => d.QuickTasks.GetQuickTasks())
                .Where(q => q.Initialize(match.LocatorElement))
                .ToArray();
            Assert.Equal(new[] { typeof(AutoPostBackQuickTask), typeof(ButtonCheckedQuickTask), typeof(ButtonTextQuickTask),
                typeof(ButtonTypeNewQuickTask), typeof(ButtonToggleTypeNewQuickTask), typeof(ButtonSelectedToggleStateIndexQuicktask) },
                offered.Select(q => q.GetType()));
            IQuickTask isChecked = offered.OfType<ButtonCheckedQuickTask>().Single();
            Assert.EndsWith(": RadButton is checked.", isChecked.GetDisplayText());
            var step = (VerificationDescriptor)isChecked.GetTask();
            var store = new DescriptorValueStore();
            step.ExtractData(_chromium.Browser, store);

            Assert.True(step.Verify(store).Passed);
        }
    }
}
