using System;
using System.Linq;
using Telerik.Charting;
using Xunit;

namespace Telerik.Windows.Controls.Chart.Tests
{
    public class AxisRangeTests
    {
        private class Owner : IModelOwner3D
        {
            public void ScheduleUpdateUI()
            {
            }

            public RadSize MeasureLabel(ILabelModel3D labelModel)
            {
                return new RadSize(10, 10);
            }
        }

        private static LinearAxis3DModel Axis(double min, double max, double? userMin = null, double? userMax = null, double? userStep = null)
        {
            var axis = new LinearAxis3DModel(new Owner()) { UserMin = userMin, UserMax = userMax, UserMajorStep = userStep };
            axis.dataRange = new ValueRange<double>(min, max);
            axis.actualRange = RangeCalculator3D.CalculateBaseRangeInfo(axis, axis.rangeExtendDirection);
            return axis;
        }

        [Fact]
        public void DataRangeIsWidenedToRoundStepsAndTicksSpanIt()
        {
            var axis = Axis(3, 47);

            Assert.Equal(new ValueRange<double>(0, 50), axis.actualRange.Value);
            Assert.Equal(10, RangeCalculator3D.EnumerateMajorStepCandidates(axis).First());
            var ticks = axis.GetOrCreateTickPositions();
            Assert.Equal(new[] { 0, 0.2, 0.4, 0.6, 0.8, 1 }, ticks.Select(t => Math.Round(t, 6)).ToArray());
            Assert.Equal(0.5, axis.TryComputeRelativePosition(25));
        }

        [Theory]
        [InlineData(-23, -7, -25, 0)]        // an all-negative range keeps zero as its top
        [InlineData(5, 5, 4.4, 5.6)]         // a single value is widened to a unit around it, then rounded out to the 0.2 step
        [InlineData(0.31, 0.34, 0.29, 0.35)] // small values get a small step
        public void RangeRules(double min, double max, double expectedMin, double expectedMax)
        {
            var range = Axis(min, max).actualRange.Value;

            Assert.Equal(expectedMin, range.Minimum, 6);
            Assert.Equal(expectedMax, range.Maximum, 6);
        }

        [Fact]
        public void UserLimitsAndStepAreKept()
        {
            var axis = Axis(3, 47, userMin: 2, userMax: 60, userStep: 15);

            Assert.Equal(new ValueRange<double>(2, 60), axis.actualRange.Value);
            Assert.Equal(15, RangeCalculator3D.EnumerateMajorStepCandidates(axis).First());
            Assert.Equal(4, axis.GetOrCreateTickPositions().Count);
        }

        [Theory]
        [InlineData(3.2, 0, 5)]
        [InlineData(3.2, 1, 10)]
        [InlineData(0.013, 0, 0.02)]
        [InlineData(700, 2, 5000)]
        public void StepsAreNormalizedToTheOneTwoFiveSeries(double step, int increment, double expected)
        {
            Assert.Equal(expected, NumericalAxisModel.NormalizeStep(step, increment, LinearAxis3DModel.stepBasis3D), 10);
        }
    }
}
