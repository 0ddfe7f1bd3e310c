using System;
using System.Linq;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.ObjectModel;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The pages and names the recorder gives the elements it adds (ElementsGenerator).
    /// </summary>
    public class ElementsGeneratorTests
    {
        // Job: a page recorded under the settings' base URL is kept relative to it, without its
        // query and fragment, and compared as the settings say.
        [Fact]
        public void A_page_under_the_recorder_base_url_is_kept_relative_to_it()
        {
            UserSettings settings = new UserSettings { RecorderBaseUrl = "http://127.0.0.1:8080/shop/", UrlRecordMode = PageUriCompareMode.BaseUrl };

            PageUri page = ElementsGenerator.CreatePage("Cart", "http://127.0.0.1:8080/shop/cart.html?id=2#top", settings);
            PageUri elsewhere = ElementsGenerator.CreatePage("Home", "http://127.0.0.1:9090/home.html", settings);

            Assert.Equal("cart.html", page.Path);
            Assert.Equal("http://127.0.0.1:8080/shop/", page.BaseUrl);
            Assert.Equal(PageUriCompareMode.BaseUrl, page.CompareMode);
            Assert.Equal("http://127.0.0.1:9090/home.html", elsewhere.Path);
            Assert.Null(elsewhere.BaseUrl);
        }

        // The friendly name of an HTML element: its tag (and input type), then the first of its id,
        // name, alt, title, src file, text or href file; ASP.NET's ctlNN prefixes are dropped and
        // a long name loses its middle.
        [Theory]
        [InlineData("<input type='text' id='ctl00_MainContent_query'/>", "input_Text_MainContent_Query")]
        [InlineData("<img src='/images/shop-logo.png'/>", "img_Shop_Logo_Png")]
        [InlineData("<a href='/help/index.html'></a>", "a_Index_Html")]
        [InlineData("<span title='Order total and shipping costs for the whole cart'>x</span>", "span_Order_Tota__The_Whole_Cart")]
        public void An_html_element_is_named_after_its_tag_and_first_identifying_value(string markup, string name)
        {
            Element root = new HtmlTreeBuilder().BuildDomTree("<form>" + markup + "</form>");

            Assert.Equal(name, ElementsGenerator.GenerateFriendlyName(root.GetChildren().Single()));
        }
    }
}
