using System;
using Xunit;

namespace Telerik.TestingFramework.Tests
{
    public class UniversalVersionTests
    {
        [Fact]
        public void VersionsParseCompareAndPrint()
        {
            UniversalVersion version = "2.10.3";
            Assert.Equal(new[] { 2, 10, 3 }, version.Components);
            Assert.True(version > "2.9.12");
            Assert.True(version < "2.10.3.1");
            Assert.True(version == new UniversalVersion(1, 2, 10, 3));
            Assert.Equal("2.10.3", version.ToString());
            Assert.Equal("2.010.003", new UniversalVersion(3, 2, 10, 3).ToString());
        }

        [Theory]
        [InlineData("1..3", new[] { 1, 0, 3 })]
        [InlineData(".5", new[] { 0, 5 })]
        [InlineData(" 4.2. ", new[] { 4, 2 })]
        public void EmptySegmentsKeepTheirPosition(string text, int[] components)
        {
            Assert.Equal(components, new UniversalVersion(text).Components);
        }

        [Fact]
        public void NullOperandsCompareWithoutThrowing()
        {
            UniversalVersion version = "1.2", none = null;
            Assert.False(version == null);
            Assert.True(version != null);
            Assert.True(none == null);
        }

        [Fact]
        public void BadTextIsRejected()
        {
            UniversalVersion version;
            Assert.False(UniversalVersion.TryParse("1.x", out version));
            Assert.Null(version);
            Assert.Throws<FormatException>(() => new UniversalVersion("1.x"));
        }

        [Fact]
        public void TrailingZerosMatterUntilNormalized()
        {
            var a = new UniversalVersion("1.0.0");
            Assert.True(a > "1");
            a.Normalize();
            Assert.Equal(new[] { 1 }, a.Components);
            a.Normalize(3);
            Assert.Equal("1.0.0", a.ToString());
        }

        [Theory]
        [InlineData("2.6.4", "2.6.*", true)]
        [InlineData("2.6.4", "2.*.4", true)]
        [InlineData("2.6.4", "2.*.7", false)]
        [InlineData("1", "1.0.0", true)]
        [InlineData("1.0.5", "1.0", false)]
        [InlineData("1.0.0", "1", true)]
        public void WildcardsMatchComponentWise(string version, string wildcard, bool expected)
        {
            Assert.Equal(expected, new UniversalVersion(version).MatchesWildcard(wildcard));
        }
    }
}
