using System;
using System.Linq;
using ArtOfTest.WebAii.Chromium.Tests;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.TreeList;
using Tests.Shared;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// A tree list edit form step, recorded as its translator records it (EditItem mode on the edit form), clicks
    /// the form's button when replayed, and its code calls the same button on the element as the type the step records.
    /// </summary>
    [Collection("Chromium")]
    public class TreeListEditFormActionTests
    {
        private const string Page =
            "<html><body><table><tr><td>" +
            "<div id='form' class='rtlEditForm'><input type='button' id='TreeList1_UpdateButton' value='Update' onclick='updated = true' /></div>" +
            "</td></tr></table>" +
            "<script>var updated = false;</script>" +
            "</body></html>";

        private readonly ChromiumFixture _chromium;

        public TreeListEditFormActionTests(TranslatorsFixture fixture)
        {
            _chromium = fixture.Chromium;
            _chromium.Browser.NavigateTo(_chromium.AddPage("treelisteditform.html", Page));
        }

        [Fact]
        public void A_recorded_update_clicks_the_update_button()
        {
            Element form = _chromium.Browser.Find.ById("form");
            var step = new TreeListEditFormAction(form, TreeListEditFormType.EditItem, TreeListEditFormActionType.Update, 0);

            step.Execute(_chromium.Browser);

            Assert.Equal("true", _chromium.Browser.Actions.InvokeScript("String(updated)"));
        }

        [Fact]
        public void A_recorded_updates_code_calls_update_on_the_type_it_records()
        {
            Element form = _chromium.Browser.Find.ById("form");
            var step = new TreeListEditFormAction(form, TreeListEditFormType.EditItem, TreeListEditFormActionType.Update, 0);
            // the coded test's page holds the element as the type the step registers for it
            Type recorded = step.TargetsCustomControlTypes.Values.Single();
            HtmlElements.AddElement(step, new PageUri(new Uri("http://127.0.0.1:18024/shop.html"), "Shop"), "form", "Form", recorded);
            new AutomationStep(step, string.Empty, null);

            string code = StepCode.Code(step);

            Assert.Contains("Pages.Shop.Form.Update();", code);
            Assert.NotNull(recorded.GetMethod("Update", Type.EmptyTypes));
        }
    }
}
