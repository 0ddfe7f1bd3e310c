using System.ComponentModel;
using ArtOfTest.WebAii.Design.UI.Reporting.ViewModel;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The test list runs report's filter kinds are shown by their descriptions and read back from them.
    /// </summary>
    public class ReportFilterTests
    {
        [Theory]
        [InlineData(RunsFilterType.All, "All")]
        [InlineData(RunsFilterType.FirstInADay, "First in a day")]
        public void A_filter_kind_shows_as_its_description_and_reads_back(RunsFilterType kind, string text)
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(RunsFilterType));
            Assert.Equal(text, converter.ConvertToString(kind));
            Assert.Equal(kind, converter.ConvertFromString(text));
        }
    }
}
