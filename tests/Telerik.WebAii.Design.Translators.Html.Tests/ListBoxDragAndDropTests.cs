using ArtOfTest.WebAii.Chromium.Tests;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.ListBox;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// A list box item's drag-and-drop step, replayed after its destination text was edited, still drops on the
    /// item it recorded.
    /// </summary>
    [Collection("Chromium")]
    public class ListBoxDragAndDropTests
    {
        private const string Page =
            "<html><body>" +
            "<div id='RadListBox1' class='RadListBox RadListBox_Default'><ul>" +
            "<li id='apple' class='rlbItem'>Apple</li><li id='pear' class='rlbItem'>Pear</li>" +
            "</ul></div>" +
            "<script>var droppedOn = ''; document.addEventListener('mouseup', function (e) { droppedOn = e.target.id; });</script>" +
            "</body></html>";

        private readonly ChromiumFixture _chromium;

        public ListBoxDragAndDropTests(TranslatorsFixture fixture)
        {
            _chromium = fixture.Chromium;
            _chromium.Browser.NavigateTo(_chromium.AddPage("listbox.html", Page));
        }

        [Fact]
        public void An_edited_destination_text_still_drops_on_the_recorded_item()
        {
            Element apple = _chromium.Browser.Find.ById("apple");
            Element pear = _chromium.Browser.Find.ById("pear");
            var step = new DragAndDropToElement(apple, pear, pear.InnerText) { DestinationItemText = "Plum" };

            step.Execute(_chromium.Browser);

            Assert.Equal("pear", _chromium.Browser.Actions.InvokeScript("droppedOn"));
        }
    }
}
