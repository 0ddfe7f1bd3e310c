using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.HtmlControls;
using Xunit;

namespace ArtOfTest.WebAii.Controls.Tests
{
    // The compare rules the control asserts rest on (no browser needed).
    public class ControlAssertRulesTests
    {
        [Theory]
        [InlineData("Hello There", "hello there", StringCompareType.Exact, true)]
        [InlineData("Hello There", "THERE", StringCompareType.Contains, true)]
        [InlineData("Hello There", "there", StringCompareType.NotContain, false)]
        [InlineData("Hello There", "hello", StringCompareType.StartsWith, true)]
        [InlineData("Hello There", "HERE", StringCompareType.EndsWith, true)]
        // A pattern compares with case.
        [InlineData("Hello There", "^hello", StringCompareType.RegEx, false)]
        [InlineData("Hello There", "^H.*e$", StringCompareType.RegEx, true)]
        public void Strings_compare_by_the_compare_type(string actual, string expected, StringCompareType type, bool result)
        {
            Assert.Equal(result, BaseControlAssert<HtmlControl>.StringCompare(actual, expected, type));
        }

        [Theory]
        [InlineData(3, 1, 5, NumberRangeCompareType.InRange, true)]
        // Both ends are outside the range and inside neither.
        [InlineData(1, 1, 5, NumberRangeCompareType.InRange, false)]
        [InlineData(5, 1, 5, NumberRangeCompareType.OutsideRange, false)]
        [InlineData(6, 1, 5, NumberRangeCompareType.OutsideRange, true)]
        public void Numbers_compare_to_a_range_without_its_ends(int number, int lower, int upper, NumberRangeCompareType type, bool result)
        {
            Assert.Equal(result, BaseControlAssert<HtmlControl>.NumberCompareRange(number, lower, upper, type));
        }
    }
}
