using ArtOfTest.Common.Exceptions;
using Xunit;
using CommonAssert = ArtOfTest.Common.UnitTesting.Assert;

namespace ArtOfTest.Common.Tests
{
    // Job: the library's own asserts, which throw AssertException carrying the expected and actual values.
    public class AssertTests
    {
        [Fact]
        public void AreEqual_passes_on_equal_values_and_reports_both_values_when_they_differ()
        {
            CommonAssert.AreEqual(42, 42, "same");

            AssertException ex = Xunit.Assert.Throws<AssertException>(() => CommonAssert.AreEqual("title", "other", "Page title"));

            Xunit.Assert.Equal("title", ex.ExpectedValue);
            Xunit.Assert.Equal("other", ex.ActualValue);
            Xunit.Assert.Equal("Page title - [Expected:title],[Actual:other]", ex.Message);

            AssertException nullEx = Xunit.Assert.Throws<AssertException>(() => CommonAssert.AreEqual(null, "other", "Page title"));
            Xunit.Assert.Equal("Null", nullEx.ExpectedValue);
            Xunit.Assert.Equal("other", nullEx.ActualValue);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void IsTrue_and_IsFalse_throw_only_on_the_wrong_condition(bool condition)
        {
            if (condition)
            {
                CommonAssert.IsTrue(condition);
                Xunit.Assert.Throws<AssertException>(() => CommonAssert.IsFalse(condition));
            }
            else
            {
                CommonAssert.IsFalse(condition);
                Xunit.Assert.Throws<AssertException>(() => CommonAssert.IsTrue(condition));
            }
        }
    }
}
