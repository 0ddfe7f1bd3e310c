using System;
using System.Linq;
using Xunit;

namespace ArtOfTest.Common.Tests
{
    // Job: parse an HTML string into an element tree and find elements in it by find expression.
    public class HtmlFindTests
    {
        const string Page =
            "<!DOCTYPE html><html><body>" +
            "<div id='main' class='box big'><a href='one.html'>one</a><a class='nav' href='two.html'>two</a><br/></div>" +
            "<ul><li>first<li>second</ul><p>text" +
            "</body></html>";

        static TestElement BuildTree()
        {
            return new TestTreeBuilder().BuildDomTree(Page, true);
        }

        [Fact]
        public void Finds_elements_by_several_clauses_and_nothing_for_a_clause_that_matches_none()
        {
            TestElement root = BuildTree();
            var crawler = new TestCrawler();

            TestElement link = crawler.ByExpression(root, new AttributeFindExpression("tagname=a", "class=nav"));
            Assert.Equal("two.html", link["href"]);

            Assert.Equal(new[] { "one.html", "two.html" }, crawler.AllByExpression(root, new AttributeFindExpression("tagname=a", "href=?.html")).Select(e => e["href"]));
            Assert.Equal("main", crawler.ByExpression(root, new AttributeFindExpression("class=~big", "id=^ma")).ParsedElement.Attributes["id"]);

            Assert.Null(crawler.ByExpression(root, new AttributeFindExpression("tagname=a", "class=missing")));
            Assert.Empty(crawler.AllByExpression(root, new AttributeFindExpression("tagname=span")));
        }

        [Fact]
        public void Parser_builds_the_tree_closing_optional_end_tags_and_keeping_the_doctype_apart()
        {
            var builder = new TestTreeBuilder();
            TestElement root = builder.BuildDomTree(Page, true);

            Assert.Equal("html", root.TagName);
            Assert.Equal(ParsedElementType.DocType, builder.DocType.ParsedElement.ParsingType);

            var crawler = new TestCrawler();
            TestElement list = crawler.ByExpression(root, new AttributeFindExpression("tagname=ul"));
            // The second <li> closes the first, so both are children of the list.
            Assert.Equal(new[] { "li", "li" }, list.GetChildren().Cast<TestElement>().Where(e => e.ParsedElement.ParsingType == ParsedElementType.Markup).Select(e => e.TagName));

            TestElement br = crawler.ByExpression(root, new AttributeFindExpression("tagname=br"));
            Assert.True(br.ParsedElement.IsSelfClosing);
            Assert.Equal("div", ((TestElement)br.GetParent()).TagName);
        }

        [Theory]
        [InlineData("id=main", "id", "main", FindCompareType.Exact)]
        [InlineData("class=~big", "class", "big", FindCompareType.Contains)]
        [InlineData("class=!big", "class", "big", FindCompareType.NotContain)]
        [InlineData("href=?.html", "href", ".html", FindCompareType.EndsWith)]
        [InlineData("id=^ma", "id", "ma", FindCompareType.StartsWith)]
        [InlineData("id=#m.*n", "id", "m.*n", FindCompareType.RegEx)]
        [InlineData("title=-", "title", "", FindCompareType.Missing)]
        [InlineData("title=+", "title", "", FindCompareType.Exists)]
        [InlineData("text='~literal", "text", "~literal", FindCompareType.Exact)]
        [InlineData("title=", "title", "", FindCompareType.Exact)]
        public void A_clause_reads_name_compare_type_and_value_from_its_text(string text, string name, string value, FindCompareType compareType)
        {
            var clause = new AttributeClause(text);

            Assert.Equal(name, clause.Name);
            Assert.Equal(value, clause.Value);
            Assert.Equal(compareType, clause.CompareType);
        }

        [Fact]
        public void A_clause_without_an_equals_sign_is_refused()
        {
            Assert.Throws<ArgumentException>(() => new AttributeClause("tagname"));
        }

        [Fact]
        public void An_expression_with_no_clauses_matches_nothing()
        {
            TestElement root = BuildTree();

            Assert.False(new AttributeFindExpression().Match(root));
            Assert.Null(new TestCrawler().ByExpression(root, new AttributeFindExpression()));
        }

        [Fact]
        public void A_chained_expression_searches_each_segment_under_the_element_the_previous_one_found()
        {
            TestElement root = BuildTree();
            var crawler = new TestCrawler();

            var chained = new AttributeFindExpression("id=main", "|", "tagname=a");
            Assert.True(chained.IsChained);
            Assert.Equal("one.html", crawler.ByExpression(root, chained)["href"]);

            // No <li> under the div: the second segment finds nothing.
            Assert.Null(crawler.ByExpression(root, new AttributeFindExpression("id=main", "|", "tagname=li")));
        }
    }
}
