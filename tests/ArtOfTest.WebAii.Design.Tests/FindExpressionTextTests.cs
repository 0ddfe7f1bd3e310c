using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// A find expression typed as text (the DOM explorer's search box) is split back into the clauses it was written from.
    /// </summary>
    public class FindExpressionTextTests
    {
        [Fact]
        public void TheTextOfAChainedExpressionSplitsIntoClausesThatMakeTheSameExpression()
        {
            HtmlFindExpression original = new HtmlFindExpression("id=form", "|", "tagname=input", "name=user");

            string[] clauses = ExecutionUtils.SplitFindExpression(original.StringRepresentation.Replace(",", ", "));

            Assert.Equal(new[] { "id=form", "|", "tagname=input", "name=user" }, clauses);
            Assert.Equal(original.StringRepresentation, new HtmlFindExpression(clauses).StringRepresentation);
        }
    }
}
