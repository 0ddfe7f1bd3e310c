using ArtOfTest.WebAii.Chromium.Tests;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Editor;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// An editor spin box step, replayed, presses the arrow it recorded.
    /// </summary>
    [Collection("Chromium")]
    public class EditorSpinBoxActionTests
    {
        private const string Page =
            "<html><body>" +
            "<table id='spin' class='reSpinBox'><tr><td><input class='radfd_skipme' value='12' style='width:200px'/></td>" +
            "<td><a class='reSpinBoxIncrease' href='javascript:void(0)'>+</a><a class='reSpinBoxDecrease' href='javascript:void(0)'>-</a></td></tr></table>" +
            "<script>var pressed = ''; document.addEventListener('click', function (e) { pressed = e.target.className; });</script>" +
            "</body></html>";

        private readonly ChromiumFixture _chromium;

        public EditorSpinBoxActionTests(TranslatorsFixture fixture)
        {
            _chromium = fixture.Chromium;
            _chromium.Browser.NavigateTo(_chromium.AddPage("spinbox.html", Page));
        }

        [Theory]
        [InlineData(EditorSpinBoxActionType.Increase, "reSpinBoxIncrease")]
        [InlineData(EditorSpinBoxActionType.Decrease, "reSpinBoxDecrease")]
        public void An_arrow_step_presses_its_arrow(EditorSpinBoxActionType arrow, string pressed)
        {
            Element spinBox = _chromium.Browser.Find.ById("spin");
            var step = new EditorSpinBoxAction(spinBox, arrow);

            step.Execute(_chromium.Browser);

            Assert.Equal(pressed, _chromium.Browser.Actions.InvokeScript("pressed"));
        }
    }
}
