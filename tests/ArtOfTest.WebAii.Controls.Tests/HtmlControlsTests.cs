using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using ArtOfTest.Common;
using ArtOfTest.Common.Exceptions;
using ArtOfTest.WebAii.Chromium.Tests;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Javascript;
using ArtOfTest.WebAii.jQuery;
using ArtOfTest.WebAii.ObjectModel;
using Xunit;

namespace ArtOfTest.WebAii.Controls.Tests
{
    // The typed HTML wrappers on pages served from 127.0.0.1 to one headless Chromium.
    public class HtmlControlsTests : IClassFixture<ChromiumFixture>
    {
        private const string Form =
            "<html><head><title>Form</title></head><body>" +
            "<input id='name' type='text' value='Ann'/>" +
            "<input id='agree' type='checkbox'/>" +
            "<select id='color'><option value='r'>Red</option><option value='g'>Green</option><option value='b'>Blue</option></select>" +
            "<span id='note' style='color: red; font-weight: bold'>Hello there</span>" +
            "<div id='box'><p>inside</p></div>" +
            "</body></html>";

        private const string Table =
            "<html><body><table id='people'>" +
            "<thead><tr><th>Name</th><th>Age</th></tr></thead>" +
            "<tbody><tr><td>Ann</td><td>31</td></tr><tr><td>Bob</td><td>42</td></tr></tbody>" +
            "</table></body></html>";

        private readonly ChromiumFixture _fixture;
        private readonly Browser _browser;

        public HtmlControlsTests(ChromiumFixture fixture)
        {
            _fixture = fixture;
            _browser = fixture.Browser;
        }

        private void Open(string name, string html)
        {
            _browser.NavigateTo(_fixture.AddPage(name, html));
        }

        [Fact]
        public void An_input_s_text_is_read_and_set()
        {
            Open("input.html", Form);
            HtmlInputText input = _browser.Find.ById<HtmlInputText>("name");

            Assert.Equal("Ann", input.Text);
            input.Text = "Bob";

            Assert.Equal("Bob", input.Text);
            Assert.Equal("Bob", _browser.Actions.InvokeScript("document.getElementById('name').value"));
        }

        [Fact]
        public void An_option_is_selected_in_a_drop_down()
        {
            Open("select.html", Form);
            HtmlSelect select = _browser.Find.ById<HtmlSelect>("color");

            Assert.Equal(new[] { "Red", "Green", "Blue" }, select.Options.Select(o => o.Text));
            select.SelectByText("Blue");

            Assert.Equal(2, select.SelectedIndex);
            Assert.Equal("b", select.SelectedOption.Value);
            select.Wait.ForSelectedValue("b", 5000);
        }

        [Fact]
        public void A_wait_for_a_selected_value_polls_while_nothing_is_selected()
        {
            Open("listbox.html",
                "<html><body><select id='pick' size='3'><option value='r'>Red</option><option value='g'>Green</option></select>" +
                "<script>setTimeout(function () { document.getElementById('pick').value = 'g'; }, 1000);</script></body></html>");
            HtmlSelect pick = _browser.Find.ById<HtmlSelect>("pick");

            pick.Wait.ForSelectedValue("g", 5000);

            Assert.Equal(1, pick.SelectedIndex);
        }

        [Fact]
        public void A_checkbox_is_checked()
        {
            Open("check.html", Form);
            HtmlInputCheckBox box = _browser.Find.ById<HtmlInputCheckBox>("agree");

            Assert.False(box.Checked);
            box.Checked = true;

            Assert.True(box.Checked);
            Assert.True(box.AssertCheck().IsTrue());
        }

        [Fact]
        public void A_table_s_rows_and_cells_are_read()
        {
            Open("table.html", Table);
            HtmlTable table = _browser.Find.ById<HtmlTable>("people");

            Assert.Single(table.HeadRows);
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal(3, table.AllRows.Count);
            Assert.Equal(2, table.ColumnCount);
            Assert.Equal("Bob", table.Rows[1].Cells[0].TextContent);
            Assert.Equal("42", table[1][1].InnerText);
            // A cell found by its text knows its row and table.
            HtmlTableCell cell = new HtmlFind(table.BaseElement).TableCell("42");
            Assert.Equal("people", cell.Parent<HtmlTable>().ID);
        }

        [Fact]
        public void A_cell_without_span_attributes_spans_one_column_and_one_row()
        {
            Open("spans.html",
                "<html><body><table id='grid'><tr><td id='plain'>a</td><td id='wide' colspan='2'>b</td></tr></table></body></html>");

            HtmlTableCell plain = _browser.Find.ById<HtmlTableCell>("plain");
            HtmlTableCell wide = _browser.Find.ById<HtmlTableCell>("wide");

            Assert.Equal(1, plain.ColSpan);
            Assert.Equal(1, plain.RowSpan);
            Assert.Equal(2, wide.ColSpan);
        }

        [Fact]
        public void A_refreshed_table_reads_the_rows_the_page_added()
        {
            Open("grow.html", Table);
            HtmlTable table = _browser.Find.ById<HtmlTable>("people");
            _browser.Actions.InvokeScript("var r = document.querySelector('#people tbody').insertRow(); r.insertCell().textContent = 'Cy'; r.insertCell().textContent = '7';");

            Assert.Equal(2, table.Rows.Count);
            table.Refresh();

            Assert.Equal(3, table.Rows.Count);
            Assert.Equal("Cy", table.Rows[2].Cells[0].TextContent);
            // No ancestor of the table is a row.
            Assert.Null(table.Parent<HtmlTableRow>());
        }

        [Fact]
        public void A_video_s_autoplay_and_loop_are_switched_off()
        {
            Open("video.html", "<html><body><video id='clip' autoplay loop></video></body></html>");
            HtmlVideo clip = _browser.Find.ById<HtmlVideo>("clip");

            clip.Autoplay = false;
            clip.Loop = false;

            Assert.Equal("false", _browser.Actions.InvokeScript("document.getElementById('clip').autoplay"));
            Assert.Equal("false", _browser.Actions.InvokeScript("document.getElementById('clip').loop"));
        }

        [Fact]
        public void A_meter_s_value_set_under_a_comma_culture_reaches_the_page_whole()
        {
            Open("meter.html", "<html><body><meter id='level' min='0' max='1' value='0.2'></meter></body></html>");
            HtmlMeter level = _browser.Find.ById<HtmlMeter>("level");
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                level.Value = 0.5;
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            Assert.Equal("0.5", _browser.Actions.InvokeScript("document.getElementById('level').value"));
        }

        [Fact]
        public void A_control_s_text_and_style_are_asserted()
        {
            Open("assert.html", Form);
            HtmlSpan note = _browser.Find.ById<HtmlSpan>("note");

            Assert.True(note.AssertContent().InnerText(StringCompareType.Exact, "Hello there"));
            Assert.True(note.AssertContent().TextContent(StringCompareType.StartsWith, "Hello"));
            Assert.True(note.AssertStyle().ColorAndBackground(HtmlStyleColorAndBackground.Color, "red", HtmlStyleType.Inline, StringCompareType.Exact));
            // The computed colour "rgb(255, 0, 0)" and the expected "#FF0000" compare as one colour.
            Assert.True(note.AssertStyle().ColorAndBackground(HtmlStyleColorAndBackground.Color, "#FF0000", HtmlStyleType.Computed, StringCompareType.Exact));
            Assert.True(note.AssertStyle().Font(HtmlStyleFont.FontWeight, "700", HtmlStyleType.Computed, StringCompareType.Exact));

            Assert.Throws<AssertException>(() => note.AssertContent().InnerText(StringCompareType.Exact, "Goodbye"));
            Assert.False(note.AssertStyle(false).Font(HtmlStyleFont.FontWeight, "400", HtmlStyleType.Computed, StringCompareType.Exact));
            Assert.Throws<AssertException>(() => note.AssertStyle().Font(HtmlStyleFont.FontWeight, "400", HtmlStyleType.Computed));
        }

        [Fact]
        public void An_assert_made_not_to_throw_returns_false_on_a_mismatch()
        {
            Open("quiet.html", Form);
            HtmlSpan note = _browser.Find.ById<HtmlSpan>("note");

            Assert.False(note.AssertAttribute(false).Value("id", StringCompareType.Exact, "other"));
            Assert.False(note.AssertAttribute(false).Exists("title"));
            HtmlSelect color = _browser.Find.ById<HtmlSelect>("color");
            Assert.False(color.AssertSelect(false).SelectedValue(StringCompareType.Exact, "g"));
            Assert.False(color.AssertSelect(false).ValueExists("x"));
        }

        [Fact]
        public void A_screenshot_of_an_element_is_captured()
        {
            Open("capture.html",
                "<html><body style='margin:0'><div style='height:20px'></div>" +
                "<div id='square' style='margin-left:30px;width:40px;height:25px;background:rgb(0,0,255)'></div></body></html>");
            HtmlDiv square = _browser.Find.ById<HtmlDiv>("square");

            using (Bitmap picture = square.Capture())
            {
                Assert.Equal(new Size(40, 25), picture.Size);
                Color middle = picture.GetPixel(20, 12);
                Assert.Equal(Color.Blue.ToArgb(), middle.ToArgb());
            }
        }

        [Fact]
        public void A_page_s_script_error_is_caught()
        {
            Open("error.html",
                "<html><body><p>page</p>" +
                "<script>setTimeout(function () { undefinedFunction(); }, 0);</script>" +
                "<script>setTimeout(function () { undefinedFunction(); }, 0);</script></body></html>");

            JavascriptConsoleError error = null;
            for (int i = 0; i < 50 && error == null; i++)
            {
                error = _browser.GetJavascriptConsoleErrors().Errors.FirstOrDefault();
                System.Threading.Thread.Sleep(100);
            }

            Assert.NotNull(error);
            Assert.Contains("undefinedFunction", error.ErrorContent);
            Assert.Equal(2, error.NumberOfOccurences);
        }

        [Fact]
        public void A_wrapper_refuses_an_element_of_another_tag()
        {
            Open("wrong.html", Form);
            Element div = _browser.Find.ById("box");

            ArgumentException error = Assert.Throws<ArgumentException>(() => div.As<HtmlTable>());

            Assert.Contains("'div'", error.Message);
            Assert.Contains("'table'", error.Message);
        }

        [Fact]
        public void An_input_of_another_type_is_refused_by_the_typed_input_wrappers()
        {
            Open("types.html", Form);
            Element checkbox = _browser.Find.ById("agree");

            Assert.Throws<ArgumentException>(() => checkbox.As<HtmlInputText>());
            Assert.Throws<ArgumentException>(() => _browser.Find.ById("name").As<HtmlInputCheckBox>());
            Assert.IsType<HtmlInputCheckBox>(checkbox.As<HtmlInputCheckBox>());
        }

        [Fact]
        public void Typed_collections_keep_only_the_elements_that_make_the_control()
        {
            Open("jquery.html", Form);

            var texts = _browser.Find.jQuery().text();
            var boxes = _browser.Find.jQuery().checkbox();

            Assert.Equal(new[] { "name" }, texts.Select(t => t.ID));
            Assert.Equal(new[] { "agree" }, boxes.Select(b => b.ID));
            // Not only the given elements but their descendants are tried when asked.
            var body = _browser.Find.ByTagIndex("body", 0);
            Assert.Empty(Find.GetStronglyTypedCollection<HtmlSpan>(new[] { body }, true));
            Assert.Single(Find.GetStronglyTypedCollection<HtmlSpan>(new[] { body }, false));
        }

        [Fact]
        public void A_jquery_set_is_filtered_by_whole_class_names_and_gives_later_siblings()
        {
            Open("jquery-filters.html",
                "<html><body><ul><li id='first' class='btn-primary'>A</li><li id='second' class='btn big'>B</li><li id='third'>C</li></ul></body></html>");
            jQuery.jQuery items = _browser.Find.jQuery().tag("li");

            Assert.Equal(new[] { "second" }, items.classes("btn").all().Select(e => e.IdAttributeValue));
            Assert.Equal(new[] { "second", "third" }, items.classes("btn-primary").siblings().all().Select(e => e.IdAttributeValue));
            Assert.Null(items.id<HtmlListItem>("none"));
        }

        [Fact]
        public void A_jquery_control_reads_an_attribute_by_its_name()
        {
            // the page's jQuery, reduced to the attr call
            Open("jquery-attr.html",
                "<html><head><script>window.$ = function (e) { return { attr: function (name) { return e.getAttribute(name); } }; };</script></head>" +
                "<body><a id='home' title='Start'>Home</a></body></html>");

            Assert.Equal("Start", _browser.Find.ById<HtmlAnchor>("home").TojQueryControl().GetAttributeValue("title"));
        }

        [Fact]
        public void A_jquery_events_data_is_written_as_a_script_string()
        {
            Assert.Equal("{altKey:true,data:\"Two Words\"}", new jQueryEventObject { AltKey = true, Data = "Two Words" }.ToString());
        }

        [Fact]
        public void A_control_waits_for_its_style_and_visibility()
        {
            Open("wait.html",
                "<html><body><div id='panel' style='display:none'>late</div>" +
                "<script>setTimeout(function () { document.getElementById('panel').style.display = 'block'; }, 300);</script></body></html>");
            HtmlDiv panel = _browser.Find.ById<HtmlDiv>("panel");

            panel.Wait.ForStyles(5000, "display=block");
            panel.Wait.ForVisible(5000);

            Assert.True(panel.IsVisible());
            Assert.Equal("block", panel.GetStyleValue("display"));
            Assert.Throws<TimeoutException>(() => panel.Wait.ForVisibleNot(300));
        }

        [Fact]
        public void A_mouse_click_on_a_button_in_headless_chromium_goes_to_the_page()
        {
            Open("click.html",
                "<html><body><button id='go' onclick=\"document.getElementById('out').textContent = 'clicked ' + event.isTrusted\">Go</button>" +
                "<span id='out'>waiting</span></body></html>");

            _browser.Find.ById<HtmlButton>("go").MouseClick();
            _browser.RefreshDomTree();

            // A trusted event: the click came as input through the DevTools connection, not from a script.
            Assert.Equal("clicked true", _browser.Find.ById("out").InnerText);
        }
    }
}
