using Xunit;

namespace Telerik.WebAii.Controls.Html.Tests
{
    // An image editor (046) whose client object records the names it saves under.
    public partial class WebControlWrappersTests
    {
        private const string RadImageEditorPage =
            "<html><body><div id='imageEditor' class='RadImageEditor RadImageEditor_Default'></div>" +
            "<script>" +
            "var saved = [];" +
            "var imageEditor = { saveImageOnClient: function (name) { saved.push('client:' + name); }," +
            "  saveImageOnServer: function (name) { saved.push('server:' + name); } };" +
            "window.$find = function (id) { return id === 'imageEditor' ? imageEditor : null; };" +
            "</script></body></html>";

        [Fact]
        public void An_image_is_saved_on_the_client_and_on_the_server_under_a_name()
        {
            Open("imageeditor.html", RadImageEditorPage);
            RadImageEditor editor = _browser.Find.ById<RadImageEditor>("imageEditor");

            editor.SaveOnClient("holiday");
            editor.SaveOnServer("holiday");

            Assert.Equal("client:holiday,server:holiday", _browser.Actions.InvokeScript("saved.join()"));
        }
    }
}
