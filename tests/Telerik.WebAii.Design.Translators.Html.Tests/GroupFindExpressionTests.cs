using ArtOfTest.WebAii.Chromium.Tests;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestStudio.Translators.Common.FindExpression;
using Xunit;

namespace Telerik.WebAii.Design.Translators.Html.Tests
{
    /// <summary>
    /// The find expression of an element of a group of controls finds that element again, also where an earlier
    /// element of another tag has the group's class and the same index among its own tag.
    /// </summary>
    [Collection("Chromium")]
    public class GroupFindExpressionTests
    {
        private readonly ChromiumFixture _chromium;

        public GroupFindExpressionTests(TranslatorsFixture fixture)
        {
            _chromium = fixture.Chromium;
            _chromium.Browser.NavigateTo(_chromium.AddPage("group.html",
                "<html><body><span id='label' class='rtsLink'>One</span><div id='tab' class='rtsLink'>Two</div></body></html>"));
        }

        [Fact]
        public void A_group_elements_expression_finds_that_element()
        {
            Element tab = _chromium.Browser.Find.ById("tab");

            HtmlFindExpression expression = GroupFindExpressionGenerator.Generate(tab, new[] { "rtsLink" }, new string[0]);
            HtmlFindExpression chained = GroupFindExpressionGenerator.GenerateChained(tab, new[] { "class=~rtsLink" });

            Assert.Equal("tab", _chromium.Browser.Find.ByExpression(expression).IdAttributeValue);
            Assert.Equal("tab", _chromium.Browser.Find.ByExpression(chained).IdAttributeValue);
        }
    }
}
