using System;
using System.Linq;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.WebAii.ObjectModel;
using Xunit;

namespace ArtOfTest.WebAii.Tests
{
    [Collection("Manager")]
    public class ElementTests : IDisposable
    {
        private readonly Manager _manager;
        private readonly PageBrowser _browser;

        public ElementTests()
        {
            Settings settings = new Settings();
            settings.Reset();
            settings.CreateLogFile = false;
            settings.ClientReadyTimeout = 300;
            settings.WaitCheckInterval = 10;
            _manager = new Manager(settings);
            _manager.Start();
            _browser = new PageBrowser("client", _manager);
            _browser.AddPage("http://127.0.0.1/form", "<html><body><input id='qty' value='2'/></body></html>");
            _browser.AddPage("http://127.0.0.1/empty", "<html><body></body></html>");
            _browser.Show("http://127.0.0.1/form");
            _browser.RefreshDomTree();
        }

        public void Dispose()
        {
            _manager.Dispose();
        }

        [Fact]
        public void A_property_is_read_through_script_and_converted_or_the_default_is_given()
        {
            Element qty = _browser.Find.ById("qty");
            _browser.Script = script => script.EndsWith(".value") ? "7" : script.EndsWith(".checked") ? "True" : script.EndsWith(".size") ? "1.5" : "many";

            Assert.Equal(7, qty.GetValue<int>("value"));
            Assert.True(qty.GetValue<bool>("checked"));
            Assert.Equal(1.5, qty.GetValue<double>("size"));
            Assert.Equal(-1, qty.GetValue<int>("title", -1));
            Assert.Contains("document.getElementsByTagName('input')[0]", _browser.Sent.Last().Data);
        }

        [Fact]
        public void A_string_property_is_written_as_an_escaped_javascript_literal()
        {
            Element qty = _browser.Find.ById("qty");

            qty.SetValue("value", "say \"3\"\n");

            Assert.EndsWith(".value = \"say \\\"3\\\"\\n\"", _browser.Sent.Last(c => c.ActionType == BrowserActionType.InvokeJsFunction).Data);
            Assert.Throws<ArgumentException>(() => qty.SetValue("value", DateTime.Now));
        }

        [Fact]
        public void A_boolean_property_is_written_as_a_javascript_literal()
        {
            Element qty = _browser.Find.ById("qty");

            qty.SetValue("disabled", true);

            Assert.EndsWith(".disabled = true", _browser.Sent.Last(c => c.ActionType == BrowserActionType.InvokeJsFunction).Data);
        }

        [Fact]
        public void An_element_made_from_an_expression_waits_until_the_page_has_it()
        {
            _browser.Show("http://127.0.0.1/empty");
            _browser.RefreshDomTree();
            Element proxy = new Element(new HtmlFindExpression("id=qty"), _browser.Find, _browser);

            Assert.Throws<TimeoutException>(() => proxy.Wait.ForExists(50));
            Assert.True(proxy.IsProxy);

            _browser.Show("http://127.0.0.1/form");
            proxy.Wait.ForExists(500);

            Assert.False(proxy.IsProxy);
            Assert.Equal("input", proxy.TagName);
        }
    }
}
