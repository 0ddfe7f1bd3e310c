using System;
using System.Net;
using System.Net.Sockets;
using System.Linq;
using System.Threading;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.WebAii.ObjectModel;
using Xunit;

namespace ArtOfTest.WebAii.Chromium.Tests
{
    public class ChromiumBrowserTests : IClassFixture<ChromiumFixture>
    {
        private const string Form =
            "<html><head><title>Form</title></head><body>" +
            "<input id='name' type='text'/>" +
            "<button id='greet' onclick=\"document.getElementById('greeting').textContent = 'Hello, ' + document.getElementById('name').value\">Greet</button>" +
            "<p class='note'>first</p><p id='greeting' class='note'>nobody</p>" +
            "</body></html>";

        private readonly ChromiumFixture _fixture;
        private readonly Browser _browser;

        public ChromiumBrowserTests(ChromiumFixture fixture)
        {
            _fixture = fixture;
            _browser = fixture.Browser;
        }

        [Fact]
        public void The_launched_browser_is_a_DevTools_managed_headless_Chrome_that_navigates_to_a_served_page()
        {
            string url = _fixture.AddPage("navigate.html", "<html><head><title>Served</title></head><body><h1>Here</h1></body></html>");

            _browser.NavigateTo(url);

            Assert.Equal(BrowserType.ChromeHeadless, _browser.BrowserType);
            Assert.True(_browser.IsCDPManaged);
            Assert.Equal(url, _browser.Url);
            Assert.Equal("Served", _browser.PageTitle);
            Assert.Equal("Here", _browser.Find.ByTagIndex("h1", 0).InnerText);
        }

        [Fact]
        public void Elements_are_found_in_the_read_DOM_and_by_the_browser_s_CSS_selectors()
        {
            _browser.NavigateTo(_fixture.AddPage("find.html", Form));

            Assert.Equal("input", _browser.Find.ById("name").TagName);
            // The browser names each match by tag and index, which the DOM tree resolves.
            Assert.Equal("nobody", _browser.Actions.QuerySelector("#greeting").InnerText);
            Assert.Equal(new[] { "first", "nobody" }, _browser.Actions.QuerySelectorAll("p.note").Select(e => e.InnerText));
        }

        [Fact]
        public void Text_typed_into_an_input_and_a_click_on_a_button_change_the_page()
        {
            _browser.NavigateTo(_fixture.AddPage("form.html", Form));

            _browser.Actions.SetText(_browser.Find.ById("name"), "Chromium");
            _browser.Actions.Click(_browser.Find.ById("greet"));
            _browser.RefreshDomTree();

            Assert.Equal("Hello, Chromium", _browser.Find.ById("greeting").InnerText);
        }

        [Fact]
        public void A_script_runs_in_the_page_and_answers_its_result()
        {
            _browser.NavigateTo(_fixture.AddPage("script.html", Form));

            Assert.Equal("3", _browser.Actions.InvokeScript("1 + 2"));
            Assert.Equal("nobody", _browser.Actions.InvokeScript("document.getElementById('greeting').textContent"));
            Assert.Equal(new[] { 1, 2, 3 }, _browser.Actions.InvokeScript<int[]>("[1, 2, 3]"));
        }

        [Fact]
        public void The_wait_for_AJAX_lasts_while_a_request_the_page_sent_on_load_is_pending()
        {
            // A server that takes the request and never answers; the page (no jQuery) asks it while it loads.
            TcpListener silent = new TcpListener(IPAddress.Loopback, ChromiumFixture.FreePort());
            silent.Start();
            try
            {
                _browser.NavigateTo(_fixture.AddPage("ajax.html", "<html><body><script>" +
                    "var request = new XMLHttpRequest(); request.open('GET', 'http://127.0.0.1:" +
                    ((IPEndPoint)silent.LocalEndpoint).Port + "/slow'); request.send();</script></body></html>"));

                Assert.Throws<TimeoutException>(() => _browser.WaitForAjax(1500));
            }
            finally
            {
                silent.Stop();
            }

            // The request fails once the server is gone, and the wait ends.
            _browser.WaitForAjax(10000);
        }

        [Fact]
        public void Real_mouse_and_keyboard_input_reaches_the_page()
        {
            _browser.NavigateTo(_fixture.AddPage("input.html", Form));

            RealInput(BrowserActionType.RealMouseButtonAction, "R,LeftClick," + Center("name"));
            foreach (string key in new[] { "H", "i", "Back", "o" })
            {
                RealInput(BrowserActionType.RealKeyboardAction, "keyDown#$TS$#" + key);
                RealInput(BrowserActionType.RealKeyboardAction, "keyUp#$TS$#" + key);
            }
            RealInput(BrowserActionType.RealMouseButtonAction, "R,LeftClick," + Center("greet"));
            _browser.RefreshDomTree();

            Assert.Equal("Hello, Ho", _browser.Find.ById("greeting").InnerText);
        }

        private string Center(string id)
        {
            return _browser.Actions.InvokeScript("(function (r) { return Math.round(r.left + r.width / 2) + ',' + Math.round(r.top + r.height / 2); })(document.getElementById('" + id + "').getBoundingClientRect())");
        }

        private void RealInput(BrowserActionType action, string data)
        {
            BrowserCommand answer = _browser.ExecuteCommand(new BrowserCommand(BrowserCommandType.Action, BrowserInformationType.NotSet, action, data, null), false, false);
            Assert.False(answer.InError, answer.Response);
        }

        [Fact]
        public void A_command_for_a_frame_runs_in_the_frame_s_document()
        {
            string inner = _fixture.AddPage("inner.html", "<html><body><span id='where'>in the frame</span></body></html>");
            _browser.NavigateTo(_fixture.AddPage("outer.html", "<html><body><span id='where'>on the page</span><iframe src='" + inner + "'></iframe></body></html>"));

            Browser frame = _browser.Frames[0];
            frame.RefreshDomTree();

            Assert.Equal("in the frame", frame.Find.ById("where").InnerText);
            Assert.Equal("in the frame", frame.Actions.InvokeScript("document.getElementById('where').textContent"));
        }

        [Fact]
        public void A_cookie_set_for_the_page_is_read_back_and_cleared()
        {
            string url = _fixture.AddPage("cookies.html", Form);
            _browser.NavigateTo(url);

            Assert.True(_browser.Actions.SetCookie(new Cookie("flavour", "oat", "/", "127.0.0.1")));
            CookieCollection cookies = _browser.Actions.GetCookies(new Uri(url));
            Assert.Equal("oat", cookies["flavour"].Value);
            Assert.Equal("oat", _browser.Actions.InvokeScript("document.cookie.split('flavour=')[1]"));

            _browser.ClearCache(BrowserCacheType.Cookies);
            Assert.Empty(_browser.Actions.GetCookies(new Uri(url)));
        }

        [Fact]
        public void An_action_on_an_element_the_page_no_longer_has_fails_with_the_browser_s_message()
        {
            _browser.NavigateTo(_fixture.AddPage("gone.html", Form));
            Element button = _browser.Find.ById("greet");
            _browser.Actions.InvokeScript("document.getElementById('greet').remove()");

            var error = Assert.Throws<InvalidOperationException>(() => _browser.Actions.Click(button));
            Assert.Contains("Element 'button:0' was not found.", error.Message);
        }

        [Fact]
        public void Only_the_DevTools_managed_headless_browsers_are_launched_through_the_command_processor()
        {
            Settings settings = new Settings();
            settings.CreateLogFile = false;
            using (Manager manager = new Manager(settings))
            {
                manager.Start();
                var error = Assert.Throws<NotSupportedException>(() => manager.LaunchNewBrowser(BrowserType.FireFox));
                Assert.Contains("FireFox", error.Message);
            }
        }

        [Fact]
        public void Navigating_to_a_page_that_does_not_answer_times_out()
        {
            // A server that accepts the connection and never answers.
            TcpListener silent = new TcpListener(IPAddress.Loopback, ChromiumFixture.FreePort());
            silent.Start();
            int timeout = _fixture.Manager.Settings.ExecuteCommandTimeout;
            _fixture.Manager.Settings.ExecuteCommandTimeout = 2000;
            try
            {
                Assert.Throws<TimeoutException>(() => _browser.NavigateTo("http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/silent.html"));
            }
            finally
            {
                _fixture.Manager.Settings.ExecuteCommandTimeout = timeout;
                silent.Stop();
            }

            // The browser still serves the next navigation.
            _browser.NavigateTo(_fixture.AddPage("after.html", "<html><head><title>After</title></head><body></body></html>"));
            Assert.Equal("After", _browser.PageTitle);
        }

        [Fact]
        public void A_new_tab_whose_page_fails_to_load_answers_the_error_and_the_next_new_tab_still_opens()
        {
            // Nothing listens on the port, so the new tab's navigation is refused.
            BrowserCommand failed = _browser.ExecuteCommand(new BrowserCommand(BrowserCommandType.Action, BrowserInformationType.NotSet, BrowserActionType.OpenNewTab, "http://127.0.0.1:" + ChromiumFixture.FreePort() + "/", null), false, false);
            Assert.True(failed.InError);
            Assert.Contains("ERR_CONNECTION_REFUSED", failed.Response);

            BrowserCommand opened = _browser.ExecuteCommand(new BrowserCommand(BrowserCommandType.Action, BrowserInformationType.NotSet, BrowserActionType.OpenNewTab, _fixture.AddPage("tab.html", Form), null), false, false);
            Assert.False(opened.InError, opened.Response);
        }
    }
}
