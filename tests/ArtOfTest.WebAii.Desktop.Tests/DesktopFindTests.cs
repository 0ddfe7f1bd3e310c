using System;
using ArtOfTest.Common;
using ArtOfTest.WebAii.DesktopAutomation.FindExpressions;
using Xunit;

namespace ArtOfTest.WebAii.Desktop.Tests
{
    /// <summary>
    /// Desktop find expressions as written. Matching them needs desktop elements, whose UI
    /// Automation object (a COM server) can't be created here.
    /// </summary>
    public class DesktopFindTests
    {
        [Theory]
        [InlineData("Name=OK", "Name", "OK", FindCompareType.Exact)]
        [InlineData("Name=~O", "Name", "O", FindCompareType.Contains)]
        [InlineData("ClassName=^Butt", "ClassName", "Butt", FindCompareType.StartsWith)]
        public void AClauseNamesThePropertyTheValueAndTheComparison(string text, string name, string value, FindCompareType compare)
        {
            var clause = new DesktopFindClause(text);

            Assert.Equal(name, clause.Name);
            Assert.Equal(value, clause.Value);
            Assert.Equal(compare, clause.CompareType);
        }

        [Fact]
        public void AnExpressionSplitsIntoGroupsAtItsChainStops()
        {
            var expression = new DesktopFindExpression(new[] { "ClassName=Window", "|", "Name=OK", "groupIndex=1" });

            var groups = expression.SplitToGroups();

            Assert.Equal(2, groups.Length);
            Assert.Equal(-1, groups[0].Index);
            Assert.Equal("ClassName=Window", groups[0].Expression.FindClauses[0].Clause);
            Assert.Equal(1, groups[1].Index);
            Assert.Single(groups[1].Expression.FindClauses);
            Assert.Equal("Name=OK", groups[1].Expression.FindClauses[0].Clause);
        }
    }
}
