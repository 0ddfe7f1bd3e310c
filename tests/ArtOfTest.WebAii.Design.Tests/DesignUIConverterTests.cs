using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The design UI's converters: the performance tab shows only the view whose title the selected content item
    /// has (any case), and a page address mode is shown and read back by its name (any case).
    /// </summary>
    public class DesignUIConverterTests
    {
        [Theory]
        [InlineData("Timeline", "Visible")]
        [InlineData("TIMELINE", "Visible")]
        [InlineData("History", "Collapsed")]
        public void PerformanceView_IsVisibleOnlyForTheSelectedItemsTitle(string selectedTitle, string visibility)
        {
            var converter = new IsViewSelectedVisibilityConverter { Title = "Timeline" };

            Assert.Equal(visibility, converter.Convert(new PerformanceMainContentItem { Title = selectedTitle }).ToString());
            Assert.Equal("Collapsed", converter.Convert("Timeline").ToString());
        }

        [Fact]
        public void PageAddressMode_IsShownByName_AndReadBackInAnyCase()
        {
            var converter = new PageUrlModeToStringConverter();

            Assert.Equal("FullPathAndQuery", converter.Convert(PageUriCompareMode.FullPathAndQuery, typeof(string), null, null));
            Assert.Equal(PageUriCompareMode.FullPathAndQuery, converter.ConvertBack("fullpathandquery", typeof(PageUriCompareMode), null, null));
        }
    }
}
