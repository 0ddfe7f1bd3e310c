using System.Linq;
using Telerik.Windows.Controls.ChartView;
using Xunit;

namespace Telerik.Windows.Controls.Chart.Tests
{
    /// <summary>
    /// The pixels a surface's gradient triangle fills in its texture, rows [top, bottom) and columns [left, right).
    /// </summary>
    public class PixelInTriangleTests
    {
        [Fact]
        public void ATriangleSplitAtItsMiddleCornerFillsTheMiddleRow()
        {
            var pixels = PixelInTriangleFinder.FindPixelsInTriangle(
                new IntPoint { x = 0, y = 0 }, new IntPoint { x = 4, y = 2 }, new IntPoint { x = 0, y = 4 }).ToList();

            // Row 0 is the apex (no width); row 2, through the middle corner, spans the whole triangle.
            Assert.Equal(new[] { 1, 2, 3 }, pixels.Select(p => p.y).Distinct().ToArray());
            Assert.Equal(new[] { 0, 1, 2, 3 }, pixels.Where(p => p.y == 2).Select(p => p.x).ToArray());
        }
    }
}
