using System;
using System.Linq;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.WebAii.ObjectModel;
using Xunit;

namespace ArtOfTest.WebAii.Tests
{
    [Collection("Manager")]
    public class BrowserTests : IDisposable
    {
        private readonly Manager _manager;
        private readonly PageBrowser _browser;

        public BrowserTests()
        {
            Settings settings = new Settings();
            settings.Reset();
            settings.CreateLogFile = false;
            settings.ClientReadyTimeout = 300;
            settings.WaitCheckInterval = 10;
            settings.Web.BaseUrl = "http://127.0.0.1:8080/shop/";
            _manager = new Manager(settings);
            _manager.Start();
            _browser = new PageBrowser("client", _manager);
            _browser.AddPage("http://127.0.0.1:8080/shop/cart.html",
                "<html><head><title>Cart</title></head><body><input id='qty' value='1'/><select id='size'><option>S</option><option>M</option></select>" +
                "<iframe id='ads' name='ads' src='frames/ad.html'></iframe></body></html>");
        }

        public void Dispose()
        {
            _manager.Dispose();
        }

        // The execution engine leaves Internet Explorer's modal dialogs out when it picks the browser to go on with.
        [Theory]
        [InlineData(BrowserType.InternetExplorer, true, true)]
        [InlineData(BrowserType.InternetExplorer, false, false)]
        [InlineData(BrowserType.Chrome, true, false)]
        public void Only_a_dialog_of_internet_explorer_is_an_ie_dialog(BrowserType browserType, bool isDialog, bool isIEDialog)
        {
            Assert.Equal(isIEDialog, new PageBrowser("dialog", _manager, browserType, isDialog).IsIEDialog);
        }

        [Fact]
        public void Navigating_sends_the_url_against_the_base_url_waits_and_reads_the_new_dom()
        {
            _browser.NavigateTo("cart.html");

            BrowserCommand navigate = _browser.Sent.First(c => c.ActionType == BrowserActionType.NavigateTo);
            Assert.Equal("http://127.0.0.1:8080/shop/cart.html", navigate.Data);
            Assert.Contains(_browser.Sent, c => c.InformationType == BrowserInformationType.IsReady);
            Assert.Equal("http://127.0.0.1:8080/shop/cart.html", _browser.Url);
            Assert.Equal("Cart", _browser.PageTitle);
            Assert.True(_browser.ContainsText("<select id='size'>"));
            Assert.Equal("input", _browser.Find.ById("qty").TagName);
        }

        [Fact]
        public void A_command_the_browser_fails_to_run_is_reported_with_its_answer()
        {
            _browser.FailingAction = BrowserActionType.Refresh;

            InvalidOperationException error = Assert.Throws<InvalidOperationException>(() => _browser.Refresh());

            Assert.Contains("Failed on purpose", error.Message);
        }

        [Fact]
        public void Actions_send_their_command_with_the_element_as_target()
        {
            _browser.NavigateTo("cart.html");
            Element qty = _browser.Find.ById("qty");
            Element size = _browser.Find.ById("size");

            _browser.Actions.SetText(qty, "3");
            _browser.Actions.Click(qty);
            _browser.Actions.SelectDropDown(size, 1);
            _browser.Actions.SelectDropDown(size, "M");
            _browser.Actions.InvokeEvent(qty, ScriptEventType.OnFocusLost);
            _browser.Actions.Check(qty, true);

            var actions = _browser.Sent.Where(c => c.Target != null && c.Target.TagName != "").Select(c => c.ActionType + ":" + c.Data + "@" + c.Target.TagName + c.Target.OccurrenceIndex).ToArray();
            Assert.Equal(new[]
            {
                "SetText:3@input0", "Click:@input0", "SelectDropDown:i:1@select0", "SelectDropDown:t:M@select0",
                "InvokeEvent:blur@input0", "Check:True@input0",
            }, actions);
        }

        [Fact]
        public void A_script_runs_in_the_page_and_its_result_comes_back()
        {
            _browser.Script = script => script == "document.title" ? "Cart" : null;

            Assert.Equal("Cart", _browser.Actions.InvokeScript("document.title"));
            Assert.Equal("Cart", _browser.Actions.InvokeScript("document.title", false, false));
        }

        [Fact]
        public void Waiting_for_an_element_reads_the_dom_until_it_appears_or_the_time_is_up()
        {
            _browser.Show("http://127.0.0.1:8080/shop/cart.html");
            int reads = 0;
            _browser.Ready = () => true;
            _browser.AddPage("http://127.0.0.1:8080/shop/late.html", "<html><body></body></html>");
            _browser.Show("http://127.0.0.1:8080/shop/late.html");

            Assert.Throws<TimeoutException>(() => _browser.WaitForElement(50, "id=qty"));
            Assert.Null(_browser.WaitForElement(new HtmlFindExpression("id=qty"), 50, true));

            _browser.Show("http://127.0.0.1:8080/shop/cart.html");
            Assert.Equal("qty", _browser.WaitForElement(200, "id=qty").IdAttributeValue);
            reads = _browser.Sent.Count(c => c.InformationType == BrowserInformationType.DocumentMarkup);
            Assert.True(reads >= 3);
        }

        [Fact]
        public void A_page_that_never_gets_ready_times_out()
        {
            _browser.Ready = () => false;

            Assert.Throws<TimeoutException>(() => _browser.WaitUntilReady());
        }

        [Fact]
        public void A_frame_of_the_page_is_a_browser_whose_commands_are_aimed_at_the_frame()
        {
            _browser.NavigateTo("cart.html");

            Browser frame = _browser.Frames.Single();
            frame.Actions.InvokeScript("1+1");

            Assert.True(frame.IsFrame);
            Assert.Equal("ads", frame.FrameInfo.Id);
            Assert.Equal("http://127.0.0.1:8080/shop/frames/ad.html", frame.Url);
            Assert.Same(_browser.Find.ById("ads"), frame.FrameElement);
            BrowserCommand script = _browser.Sent.Last(c => c.ActionType == BrowserActionType.InvokeJsFunction);
            Assert.True(script.HasFrames);
            Assert.Equal(0, script.TargetFrameIndex);
            Assert.Equal("ads", script.TargetFrameId);
        }

        // The DOM explorer finds the browser of a frame element by the element's frame information: by its
        // name or id, else by its address; a frame with none of them has only its position (an int indexer)
        // and is not taken for a host.
        [Fact]
        public void A_frame_element_finds_its_frame_by_name_or_by_address_and_a_bare_frame_has_only_its_position()
        {
            _browser.AddPage("http://127.0.0.1:8080/shop/frames.html",
                "<html><body><iframe id='ads' name='ads' src='frames/ad.html'></iframe><iframe src='frames/news.html'></iframe><iframe></iframe></body></html>");
            _browser.NavigateTo("frames.html");
            var iframes = _browser.Find.AllByTagName("iframe");
            string key;

            Assert.Same(_browser.Frames[0], _browser.Frames[iframes[0].IsFrame(true, false)]);
            Assert.Same(_browser.Frames[1], _browser.Frames[iframes[1].IsFrame(true, false)]);
            Assert.Equal("ads", iframes[0].IsFrame(true, false).GetIndexer(out key));
            Assert.Equal("Name", key);
            Assert.IsType<int>(iframes[2].IsFrame(true, false).GetIndexer(out key));
            Assert.Equal("Index", key);
        }

        // A recorded element's frame is kept as a copy matched without its query, so the frame
        // is found again when only the query of its address has changed.
        [Fact]
        public void A_frame_copy_that_ignores_the_query_matches_the_frame_under_another_query()
        {
            FrameInfo browserFrame = new FrameInfo("ads", "ad", "http://127.0.0.1:8080/shop/frames/ad.html?id=1", 0);
            FrameInfo recorded = (FrameInfo)browserFrame.Clone();
            recorded.UseQuery = false;
            FrameInfo later = new FrameInfo("ads", "ad", "http://127.0.0.1:8080/shop/frames/ad.html?id=2", 0);

            Assert.True(browserFrame.UseQuery);
            Assert.NotEqual(browserFrame, later);
            Assert.Equal(recorded, later);
            Assert.Equal(recorded.GetHashCode(), later.GetHashCode());
        }
    }
}
