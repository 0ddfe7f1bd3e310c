using System;
using System.Linq;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Xunit;

namespace ArtOfTest.WebAii.Tests
{
    [Collection("Manager")]
    public class FindTests
    {
        private const string Page =
            "<!DOCTYPE html><html><head><title>Orders</title></head><body>" +
            "<div id='menu' class='nav bar'><a href='/home' class='link'>Home</a><a href='/orders' class='link current'>Orders</a></div>" +
            "<form name='search'><input type='text' name='q' value=''/><input type='submit' name='go' value='Search'/></form>" +
            "<table id='list'><tr><td>Apples</td><td>3</td></tr><tr><td>Pears</td><td>5</td></tr></table>" +
            "<p data-role='note'>Total: <b>8</b> items</p>" +
            "</body></html>";

        private static PageBrowser BrowserShowing(string html)
        {
            PageBrowser browser = new PageBrowser("client", null);
            browser.AddPage("http://127.0.0.1/orders", html);
            browser.Show("http://127.0.0.1/orders");
            browser.RefreshDomTree();
            return browser;
        }

        // Job: Find finds elements in the DOM a browser returned, by id, expression, XPath and
        // content; a find that matches nothing gives null.
        [Fact]
        public void Find_reads_the_dom_by_id_expression_xpath_and_content_and_gives_null_for_no_match()
        {
            Find find = BrowserShowing(Page).Find;

            Assert.Equal("div", find.ById("menu").TagName);
            Assert.Equal("/orders", find.ByExpression("tagname=a", "class=~current").GetAttributeValueOrEmpty("href"));
            Assert.Equal("Pears", find.ByXPath("//table/tr[2]/td[1]").InnerText);
            Assert.Equal("td", find.ByContent("Apples").TagName);
            Assert.Equal("p", find.ByContent("p:Total:").TagName);
            Assert.Null(find.ById("nothing-here"));
            Assert.Null(find.ByExpression("tagname=a", "class=missing"));
        }

        [Theory]
        [InlineData("class=link current", "/orders")]
        [InlineData("class=~current", "/orders")]
        [InlineData("class=^link", "/home")]
        [InlineData("href=?ers", "/orders")]
        [InlineData("href=#^/h.me$", "/home")]
        [InlineData("href=!home", "/orders")]
        [InlineData("class=+", "/home")]
        [InlineData("TagName=A", "/home")]
        public void A_clause_compares_the_attribute_by_the_prefix_of_its_value(string clause, string expectedHref)
        {
            Find find = BrowserShowing(Page).Find;

            Element link = find.ByExpression("tagname=a", clause);

            Assert.Equal(expectedHref, link.GetAttributeValueOrEmpty("href"));
        }

        [Fact]
        public void A_missing_attribute_matches_only_the_missing_and_not_contain_clauses()
        {
            Find find = BrowserShowing(Page).Find;

            Assert.Equal("list", find.ByExpression("tagname=table", "class=-").IdAttributeValue);
            Assert.Null(find.ByExpression("tagname=div", "class=-"));
            Assert.Equal("menu", find.ByExpression("tagname=div", "title=!x").IdAttributeValue);
            Assert.Null(find.ByExpression("tagname=div", "title=~x"));
        }

        [Fact]
        public void Tag_index_counts_occurrences_under_the_search_root_in_document_order()
        {
            Browser browser = BrowserShowing(Page);

            Assert.Equal("Orders", browser.Find.ByTagIndex("a", 1).InnerText);
            Assert.Equal("Pears", browser.Find.ByTagIndex("td", 2).InnerText);

            Find underSecondRow = new Find(browser.Find.ByXPath("//tr[2]"));
            Assert.Equal("5", underSecondRow.ByTagIndex("td", 1).InnerText);
            Assert.Null(underSecondRow.ByTagIndex("td", 2));
        }

        [Fact]
        public void All_finds_return_every_match_in_document_order()
        {
            Find find = BrowserShowing(Page).Find;

            Assert.Equal(new[] { "Home", "Orders" }, find.AllByTagName("a").Select(a => a.InnerText));
            Assert.Equal(new[] { "Apples", "Pears" }, find.AllByXPath("//tr/td[1]").Select(td => td.InnerText));
            Assert.Equal(2, find.AllByExpression("tagname=input").Count);
            Assert.Empty(find.AllByExpression("tagname=select"));
            Assert.Equal(new[] { "q" }, find.AllByCustom(e => e.GetAttributeValueOrEmpty("type") == "text").Select(e => e.NameAttributeValue));
        }

        [Fact]
        public void Group_index_picks_among_the_matches_of_the_other_clauses()
        {
            Find find = BrowserShowing(Page).Find;

            Assert.Equal("Orders", find.ByExpression("tagname=a", "groupindex=1").InnerText);
            Assert.Null(find.ByExpression("tagname=a", "groupindex=2"));
        }

        [Fact]
        public void Node_index_path_follows_child_indexes_from_the_root()
        {
            Find find = BrowserShowing(Page).Find;

            // html / body(1) / div(0) / a(1)
            Assert.Equal("Orders", find.ByNodeIndexPath("1/0/1").InnerText);
            Assert.Null(find.ByNodeIndexPath("1/9"));
        }

        [Fact]
        public void A_found_element_remembers_how_it_was_found_and_the_best_fit_expression_prefers_id_then_name_then_tag_index()
        {
            Find find = BrowserShowing(Page).Find;

            Element cell = find.ByXPath("//td");
            Assert.Same(find, cell.FindObjectUsed);
            Assert.Equal(new[] { "XPath=//td" }, cell.FindExpressionUsed.Clauses);

            Assert.Equal(new[] { "id=list" }, Find.BuildBestFitFindExpression(find.ById("list")).Clauses);
            Assert.Equal(new[] { "tagname=input", "name=q" }, Find.BuildBestFitFindExpression(find.ByName("q")).Clauses);
            Assert.Equal(new[] { "TagIndex=td:1" }, Find.BuildBestFitFindExpression(find.ByTagIndex("td", 1)).Clauses);
        }

        [Theory]
        [InlineData("TagIndex=div")]
        [InlineData("TagIndex=div:x")]
        [InlineData("GroupIndex=first")]
        public void A_malformed_index_clause_is_refused(string clause)
        {
            Assert.Throws<ArgumentException>(() => new HtmlFindClause(clause));
        }

        // The backup path kept with a recorded element: from the top of its tree down, each step
        // names the tag and counts the same-tag siblings before it.
        [Fact]
        public void An_elements_backup_path_counts_the_same_tag_siblings_before_each_step()
        {
            Element root = new HtmlTreeBuilder().BuildDomTree("<div><p>a</p><span>b</span><p>c<b>d</b></p></div>");

            Assert.Equal("/p[1]/b[0]", HtmlFindClause.GenerateXPath(new Find(root).AllByTagName("b").Single()));
        }

        [Fact]
        public void Markup_outside_a_browser_is_parsed_into_a_tree_that_find_searches()
        {
            Element root = new HtmlTreeBuilder().BuildDomTree("<ul><li>one<li>two</ul>");

            Assert.Equal(new[] { "one", "two" }, new Find(root).AllByTagName("li").Select(li => li.InnerText));
        }
    }
}
