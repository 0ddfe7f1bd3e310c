using System;
using System.Linq;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Chromium.Tests;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Button;
using Telerik.WebAii.Design.Translators.Html.Dock;
using Telerik.WebAii.Design.Translators.Html.OrgChart;
using Telerik.WebAii.Design.Translators.Html.Rotator;
using Telerik.WebAii.Design.Translators.Html.ToolTip;
using Telerik.WebAii.Design.Translators.Html.XmlHttpPanel;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// The quick tasks menu over a page whose tooltip, rotator, checked toggle button, dock and org chart answer through client objects
    /// that the page stands in for (the tooltip's current one and $find).
    /// </summary>
    [Collection("Chromium")]
    public class QuickTaskOfferTests
    {
        private const string Page =
            "<html><body>" +
            "<table id='tip' class='rtWrapper'><tr><td>Help</td></tr></table>" +
            "<div id='RadRotator1' class='RadRotator RadRotator_Default'><ul><li>one</li><li>two</li><li>three</li></ul></div>" +
            "<a id='RadButton1' class='RadButton RadButton_Default rbToggleButton' href='#'><span class='rbText'>Save</span></a>" +
            "<div id='RadXmlHttpPanel1' class='RadXmlHttpPanel'></div>" +
            "<div id='RadDock1' class='RadDock RadDock_Default'></div>" +
            "<div id='RadOrgChart1' class='RadOrgChart RadOrgChart_Default'><ul><li class='rocNode'><div class='rocGroup'>" +
            "<div id='sales' class='rocItem'><div class='rocItemContent'><div class='rocItemText'>Sales</div></div></div></div></li></ul></div>" +
            "<script>" +
            "var tip = { get_showCallout: function () { return true; } };" +
            // the framework's page script has its own Telerik object: the tooltip's namespace joins it
            "window.Telerik = window.Telerik || {}; Telerik.Web = { UI: { RadToolTip: { getCurrent: function () { return tip; } } } };" +
            "var clients = { RadRotator1: { get_initialItemIndex: function () { return 2; }, get_currentItemIndex: function () { return 0; } }," +
            " RadButton1: { get_checked: function () { return true; } }," +
            " RadXmlHttpPanel1: { get_visible: function () { return false; } }," +
            " RadDock1: { get_dockZoneID: function () { return 'RadDockZone1'; }, get_title: function () { return 'News'; } }," +
            " RadOrgChart1: { _extractGroupItemFromDomElement: function (e) { return { get_index: function () { return 1; } }; } } };" +
            "function $find(id) { return clients[id]; }" +
            "</script>" +
            "</body></html>";

        private readonly ChromiumFixture _chromium;

        public QuickTaskOfferTests(TranslatorsFixture fixture)
        {
            _chromium = fixture.Chromium;
            _chromium.Browser.NavigateTo(_chromium.AddPage("quicktasks.html", Page));
        }

        // Job: the quick tasks menu matches the element to its translator, creates each verification type the
        // translator offers, lists the quick tasks they give that initialize on the element, and records the step
        // of the one picked; the step passes against the page it was read from.
        [Theory]
        [InlineData("tip", typeof(ToolTipShowCalloutQuickTask), "callout is shown.")]
        [InlineData("RadRotator1", typeof(InitialItemIndexQuickTask), "initial item index is '2'.")]
        [InlineData("RadButton1", typeof(ButtonCheckedQuickTask), "RadButton is checked.")]
        [InlineData("RadXmlHttpPanel1", typeof(XmlHttpPanelVisibleQuickTask), "control is not visible.")]
        [InlineData("RadDock1", typeof(ParentDockZoneIdQuickTask), "The ID of RadDock's ParentDockZone is RadDockZone1.")]
        [InlineData("sales", typeof(OrgChartGroupItemIndexQuickTask), " index is '1'.")]
        public void The_translator_offers_the_quick_task_and_its_step_passes_on_the_page(string id, Type taskType, string message)
        {
            Element element = _chromium.Browser.Find.ById(id);
            TranslatorMatch match = TranslationManager.CreateTranslationManager().MatchTranslator(element, TranslatorSupportTypes.Verification);

            IQuickTask task = match.Translator.VerificationProvider.GetVerifications()
                .Select(t => (AutomationDescriptor)Activator.CreateInstance(t))
                .Where(d => d.HasQuickTasks)
                .SelectMany(d => d.QuickTasks.GetQuickTasks())
                .Single(q => q.GetType() == taskType);
            Assert.True(task.Initialize(match.LocatorElement));
            Assert.EndsWith(": " + message, task.GetDisplayText());
            var step = (VerificationDescriptor)task.GetTask();
            var store = new DescriptorValueStore();
            step.ExtractData(_chromium.Browser, store);

            Assert.True(step.Verify(store).Passed);
        }
    }
}
