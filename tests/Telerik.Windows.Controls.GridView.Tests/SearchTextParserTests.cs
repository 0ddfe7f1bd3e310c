using System.Linq;
using Telerik.Windows.Controls.GridView.SearchPanel;
using Xunit;

namespace Telerik.Windows.Controls.GridView.Tests
{
    // The search panel's parser is static: each test parses before it reads.
    [Collection("search parser")]
    public class SearchTextParserTests
    {
        [Fact]
        public void QuotedPhraseWithMinusBecomesOneNegativeTermAndRepeatsAreDropped()
        {
            SearchTextParser.Parse("Red -\"Blue  car\" red");

            var infos = SearchTextParser.GetSearchValueInfos();
            Assert.Equal(new[] { "red", "blue car" }, infos.Select(i => i.FilterValue).ToArray());
            Assert.Equal(new[] { 0, 1 }, infos.Select(i => i.Index).ToArray());
            Assert.Equal(FilterOpeatorType.Positive, infos[0].FilterOperatorType);
            Assert.Equal(TokenType.Minus, infos[1].TokenType);
            Assert.Equal(FilterOpeatorType.Negative, infos[1].FilterOperatorType);
        }

        [Theory]
        [InlineData("\"red car", new[] { "red", "car" })]
        [InlineData("  +red   :car  ", new[] { "red", "car" })]
        public void UnpairedQuotesAndOperatorsSplitIntoWords(string text, string[] expected)
        {
            SearchTextParser.Parse(text);

            Assert.Equal(expected, SearchTextParser.GetSearchValueInfos().Select(i => i.FilterValue).ToArray());
            Assert.Equal(expected.Length, SearchTextParser.GetSearchValueInfoCount());
        }

        [Theory]
        [InlineData("\"red car\" \"red bike\"", new[] { "red car", "red bike" })]
        [InlineData("\"old car\" \"new car\"", new[] { "old car", "new car" })]
        public void EachQuotedPhraseIsOneTermWhenItsWordsRepeatAnEarlierPhrase(string text, string[] expected)
        {
            SearchTextParser.Parse(text);

            Assert.Equal(expected, SearchTextParser.GetSearchValueInfos().Select(i => i.FilterValue).ToArray());
        }

        [Fact]
        public void IndexPastTheEndGivesTheLastTerm()
        {
            SearchTextParser.Parse("a b");

            Assert.Equal("b", SearchTextParser.GetCurrentSearchValueInfo(5).FilterValue);
        }

        [Fact]
        public void ParsedValuesAreCachedPerTermAndType()
        {
            SearchTextParser.ClearSearchValuesParsedToTypes();
            SearchTextParser.SaveParsedValueForDataType("5", typeof(int), 5);
            SearchTextParser.SaveParsedValueForDataType("5", typeof(int), 6);

            Assert.Equal(6, SearchTextParser.TryFindParsedValue("5", typeof(int)));
            Assert.Null(SearchTextParser.TryFindParsedValue("5", typeof(double)));
            SearchTextParser.ClearSearchValuesParsedToTypes();
            Assert.Null(SearchTextParser.TryFindParsedValue("5", typeof(int)));
        }

        [Fact]
        public void TypingAndDeletingUpdatesTheTermAndItsOperator()
        {
            var info = new SearchValueInfo(0);
            info.Update('-', true);
            info.Update('a', true);
            info.Update('b', true);
            Assert.Equal("ab", info.FilterValue);
            Assert.False(info.IsComposite);

            info.Update('b', false);
            info.Update('-', false);
            Assert.Equal("a", info.FilterValue);
            Assert.Null(info.TokenType);
            Assert.True(info.IsComposite);
        }

        [Fact]
        public void TypingAndDeletingEditsAParsedTerm()
        {
            var info = new SearchValueInfo(0, "ab");
            info.Update('c', true);
            Assert.Equal("abc", info.FilterValue);

            info.Update('c', false);
            info.Update('b', false);
            Assert.Equal("a", info.FilterValue);
        }
    }
}
