using System.Drawing;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using Xunit;
using UnitType = ArtOfTest.Common.ActionPointUnitType;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// Where a desktop click step clicks: its action point, in percent of the element's current size or in pixels, taken
    /// from the point's reference on the element (what DesktopActionDescriptor.Execute hands to Mouse.Click).
    /// </summary>
    public class DesktopStepTests
    {
        [Theory]
        [InlineData(UnitType.Percentage, 25, 50, OffsetReference.TopLeftCorner, 60, 70)]
        [InlineData(UnitType.Percentage, 33, 10, OffsetReference.TopLeftCorner, 76, 30)]
        [InlineData(UnitType.Pixel, -5, -7, OffsetReference.BottomRightCorner, 205, 113)]
        public void The_click_point_follows_the_element_s_current_rectangle(UnitType unit, int x, int y, OffsetReference reference, int clickX, int clickY)
        {
            var element = new Rectangle(10, 20, 200, 100);
            var offset = DesktopActionDescriptor.CalculateClickOffset(element, new ActionPoint(x, y, reference, unit));

            Assert.Equal(new Point(clickX, clickY), Mouse.CalculateOffset(element, offset, reference));
        }
    }
}
