using Xunit;

namespace Telerik.WebAii.Controls.Html.Tests
{
    // An input manager (046) registered among the page's client components.
    public partial class WebControlWrappersTests
    {
        private const string RadInputManagerPage =
            "<html><body><span id='manager'></span>" +
            "<script>" +
            "function InputManager(id) { this.id = id; } InputManager.prototype.get_id = function () { return this.id; };" +
            "(window.Telerik = window.Telerik || {}).Web = { UI: { RadInputManager: { isInstanceOfType: function (o) { return o instanceof InputManager; } } } };" +
            "window.Sys = { Application: { _components: { other: {}, manager: new InputManager('manager') } } };" +
            "</script></body></html>";

        [Fact]
        public void An_input_manager_is_reached_through_its_client_object()
        {
            Open("inputmanager.html", RadInputManagerPage);
            RadInputManager manager = _browser.Find.ById<RadInputManager>("manager");

            Assert.Equal("manager", manager.CallMethod<string>("get_id()"));
        }
    }
}
