using System;
using System.Linq;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Xunit;

namespace ArtOfTest.Common.Tests
{
    // Job: parse an HTML string into an element tree (the library's parser and tree builder, through the
    // framework's HtmlTreeBuilder) and find elements in it by find expression (the library's crawler and
    // clauses, through the framework's Find and HtmlFindClause).
    public class HtmlFindTests
    {
        const string Page =
            "<!DOCTYPE html><html><body>" +
            "<div id='main' class='box big'><a href='one.html'>one</a><a class='nav' href='two.html'>two</a><br/></div>" +
            "<ul><li>first<li>second</ul><p>text" +
            "</body></html>";

        static Element BuildTree()
        {
            return new HtmlTreeBuilder().BuildDomTree(Page, true);
        }

        [Fact]
        public void Finds_elements_by_several_clauses_and_nothing_for_a_clause_that_matches_none()
        {
            var find = new Find(BuildTree());

            Element link = find.ByExpression(new HtmlFindExpression("tagname=a", "class=nav"));
            Assert.Equal("two.html", link.GetAttributeValueOrEmpty("href"));

            Assert.Equal(new[] { "one.html", "two.html" }, find.AllByExpression(new HtmlFindExpression("tagname=a", "href=?.html")).Select(e => e.GetAttributeValueOrEmpty("href")));
            Assert.Equal("main", find.ByExpression(new HtmlFindExpression("class=~big", "id=^ma")).IdAttributeValue);

            Assert.Null(find.ByExpression(new HtmlFindExpression("tagname=a", "class=missing")));
            Assert.Empty(find.AllByExpression(new HtmlFindExpression("tagname=span")));
        }

        [Fact]
        public void Parser_builds_the_tree_closing_optional_end_tags_and_keeping_the_doctype_apart()
        {
            var builder = new HtmlTreeBuilder();
            Element root = builder.BuildDomTree(Page, true);

            Assert.Equal("html", root.TagName);
            Assert.Equal(ParsedElementType.DocType, builder.DocType.ParsedElement.ParsingType);

            var find = new Find(root);
            Element list = find.ByExpression(new HtmlFindExpression("tagname=ul"));
            // The second <li> closes the first, so both are children of the list.
            Assert.Equal(new[] { "li", "li" }, list.GetChildren().Where(e => e.ParsedElement.ParsingType == ParsedElementType.Markup).Select(e => e.ParsedElement.TagName));

            Element br = find.ByExpression(new HtmlFindExpression("tagname=br"));
            Assert.True(br.ParsedElement.IsSelfClosing);
            Assert.Equal("div", br.Parent.TagName);
        }

        [Fact]
        public void An_end_tag_that_closes_an_ancestor_also_ends_its_open_options()
        {
            // </select> comes while an <option> without an end tag is still open; the next list's option is its own.
            Element root = new HtmlTreeBuilder().BuildDomTree("<html><body><select id='a'><option>one</select><select id='b'><option>two</select></body></html>", true);

            Element second = new Find(root).AllByExpression(new HtmlFindExpression("tagname=option")).Last();
            Assert.Equal("b", second.Parent.IdAttributeValue);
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
            var clause = new HtmlFindClause(text);

            Assert.Equal(name, clause.Name);
            Assert.Equal(value, clause.Value);
            Assert.Equal(compareType, clause.CompareType);
        }

        [Fact]
        public void A_clause_without_an_equals_sign_is_refused()
        {
            Assert.Throws<ArgumentException>(() => new HtmlFindClause("tagname"));
        }

        [Fact]
        public void An_expression_with_no_clauses_matches_nothing()
        {
            Element root = BuildTree();

            Assert.False(new HtmlFindExpression().Match(root));
            Assert.Null(new Find(root).ByExpression(new HtmlFindExpression()));
        }

        [Fact]
        public void A_chained_expression_searches_each_segment_under_the_element_the_previous_one_found()
        {
            var find = new Find(BuildTree());

            var chained = new HtmlFindExpression("id=main", "|", "tagname=a");
            Assert.True(chained.IsChained);
            Assert.Equal("one.html", find.ByExpression(chained).GetAttributeValueOrEmpty("href"));

            // No <li> under the div: the second segment finds nothing.
            Assert.Null(find.ByExpression(new HtmlFindExpression("id=main", "|", "tagname=li")));
        }

        [Fact]
        public void All_by_a_chained_expression_gives_every_match_under_the_element_the_first_segment_found()
        {
            var find = new Find(BuildTree());

            Assert.Equal(new[] { "one.html", "two.html" },
                find.AllByExpression(new HtmlFindExpression("id=main", "|", "tagname=a")).Select(e => e.GetAttributeValueOrEmpty("href")));
        }

        [Fact]
        public void A_doctype_written_in_lower_case_is_kept_apart_from_the_root()
        {
            var builder = new HtmlTreeBuilder();
            Element root = builder.BuildDomTree("<!doctype html><html><body><p>text</p></body></html>", true);

            Assert.Equal("html", root.TagName);
            Assert.Equal(ParsedElementType.DocType, builder.DocType.ParsedElement.ParsingType);
        }
    }
}
