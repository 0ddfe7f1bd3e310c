using Telerik.Windows.Controls.ChartView.AbstractShapes;
using Xunit;

namespace Telerik.Windows.Controls.Chart.Tests
{
    public class ShapePropertyTests
    {
        [Fact]
        public void ALocalValueHidesTheStyleValueUntilItIsCleared()
        {
            var shape = new FastDependencyObject();
            shape.SetValueFromStyle(1, "style");
            Assert.Equal("style", shape.GetValue(1));
            Assert.False(shape.IsLocalValue(1));

            shape.SetValue(1, "local");
            shape.SetValueFromStyle(1, "other style");
            Assert.Equal("local", shape.GetValue(1));
            Assert.True(shape.IsLocalValue(1));

            Assert.True(shape.ClearValue(1));
            Assert.Equal("other style", shape.GetValue(1));
            Assert.False(shape.ClearValue(1));
        }

        [Fact]
        public void ClearingTheOnlyValueDropsTheEntryAndUnsetValuesTakeTheDefault()
        {
            var shape = new FastDependencyObject();
            shape.SetValue(2, 3.5);
            Assert.True(shape.ClearValue(2));

            Assert.Null(shape.GetValue(2));
            Assert.Equal(1d, shape.GetTypedValue(2, 1d));
        }
    }
}
