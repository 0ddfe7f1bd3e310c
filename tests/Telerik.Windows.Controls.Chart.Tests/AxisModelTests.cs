using System;
using System.Linq;
using Telerik.Charting;
using Xunit;

namespace Telerik.Windows.Controls.Chart.Tests
{
    public class AxisModelTests
    {
        [Fact]
        public void AVerticalAxisRoundsItsDataToStepsAndHidesTheTicksOutsideThePlotArea()
        {
            var axis = new LinearAxisModel();
            axis.Update(3, 97);

            Assert.Equal(new ValueRange<double>(0, 100), axis.actualRange);
            Assert.Equal(20, axis.ActualMajorStep);
            Assert.Equal(new object[] { 0d, 20d, 40d, 60d, 80d, 100d }, axis.ticks.Select(t => t.value).ToArray());
            Assert.Equal(new[] { 0m, 0.2m, 0.4m, 0.6m, 0.8m, 1m }, axis.ticks.Select(t => t.normalizedValue).ToArray());

            // The axis runs 100 pixels high: value 0 at the bottom (y 100), value 100 at the top (y 0).
            foreach (AxisTickModel tick in axis.ticks)
            {
                tick.Arrange(new RadRect(0, 100 - (double)tick.normalizedValue * 100, 5, 0), false);
            }

            var strategy = new VerticalAxisLayoutStrategy { owner = axis };
            strategy.UpdateTicksVisibility(new RadRect(0, 30, 50, 70));

            Assert.Equal(new[] { true, true, true, true, false, false }, axis.ticks.Select(t => t.isVisible).ToArray());
            Assert.Equal(new[] { true, true, true, true, false, false }, axis.labels.Select(l => l.isVisible).ToArray());
        }

        [Fact]
        public void AUserStepIsKeptAndASingleValueGetsARangeAroundIt()
        {
            var axis = new LinearAxisModel { MajorStep = 3 };
            axis.Update(5, 5);

            Assert.Equal(3, axis.ActualMajorStep);
            Assert.Equal(new ValueRange<double>(3, 6), axis.actualRange);
        }

        [Theory]
        [InlineData(true, 2, 0, new double[] { 0, 4, 8 })]
        [InlineData(true, 2, 1, new double[] { 2, 6, 10 })]
        [InlineData(false, 1, 0, new double[0])]
        public void ALabelGoesToEveryLabelIntervalthTickFromTheLabelOffsetthWhileLabelsAreShown(bool showLabels, int interval, int offset, double[] labelled)
        {
            var axis = new LinearAxisModel { ShowLabels = showLabels, LabelInterval = interval, LabelOffset = offset };
            axis.Update(0, 10);

            Assert.Equal(new object[] { 0d, 2d, 4d, 6d, 8d, 10d }, axis.ticks.Select(t => t.value).ToArray());
            Assert.Equal(labelled.Cast<object>().ToArray(), axis.labels.Select(l => l.content).ToArray());
            Assert.Equal(labelled.Cast<object>().ToArray(), axis.ticks.Where(t => t.associatedLabel != null).Select(t => t.associatedLabel.content).ToArray());
        }

        [Fact]
        public void ACategoricalAxisGivesEachDistinctCategoryASlotAndLabelsEveryIntervalth()
        {
            var axis = new CategoricalAxisModel { MajorTickInterval = 2 };
            axis.Update(new object[] { "Jan", "Feb", "Jan", null, "Mar" });

            Assert.Equal(new object[] { "Jan", "Feb", "Mar" }, axis.categories.ToArray());
            Assert.Equal(new[] { 0m, 2m / 3, 1m }, axis.ticks.Select(t => t.normalizedValue).ToArray());
            Assert.Equal(new object[] { "Jan", "Mar" }, axis.labels.Select(l => l.content).ToArray());
            Assert.Equal(new[] { 0.5m / 3, 2.5m / 3 }, axis.labels.Select(l => l.normalizedPosition).ToArray());
        }

        [Theory]
        [InlineData(DateTimeComponent.Month, new object[] { 1, 3 })]
        [InlineData(DateTimeComponent.Quarter, new object[] { 1 })]
        [InlineData(DateTimeComponent.Year, new object[] { 2020, 2021 })]
        public void DatesShareTheCategoryOfTheirComponentInAscendingOrder(DateTimeComponent component, object[] categories)
        {
            var axis = new DateTimeCategoricalAxisModel { DateTimeComponent = component };
            axis.Update(new object[] { new DateTime(2021, 3, 5), new DateTime(2020, 1, 9), new DateTime(2021, 1, 2), null });

            Assert.Equal(categories, axis.categories.ToArray());
            Assert.Equal((axis.categories.IndexOf(axis.GetCategoryKey(new DateTime(2021, 1, 2))) + 0.5) / categories.Length, axis.GetNormalizedPosition(new DateTime(2021, 1, 2)));
        }

        [Fact]
        public void ALinearAxisCountsItsStepsFromItsTickOrigin()
        {
            var axis = new LinearAxisModel { MajorStep = 4, TickOrigin = 1 };
            axis.Update(3, 12);

            Assert.Equal(new ValueRange<double>(1, 13), axis.actualRange);
            Assert.Equal(new object[] { 1d, 5d, 9d, 13d }, axis.ticks.Select(t => t.value).ToArray());
        }

        [Fact]
        public void ContinuousDatesStandByTheirTimeBetweenTheFirstAndTheLast()
        {
            var axis = new DateTimeContinuousAxisModel();
            axis.Update(new object[] { new DateTime(2024, 1, 11), new DateTime(2024, 1, 1), null, new DateTime(2024, 1, 3) });

            Assert.Equal(new object[] { new DateTime(2024, 1, 1), new DateTime(2024, 1, 3), new DateTime(2024, 1, 11) }, axis.categories.ToArray());
            Assert.Equal(new[] { 0m, 0.2m, 1m }, axis.ticks.Select(t => t.normalizedValue).ToArray());
            Assert.Equal(0.5, axis.GetNormalizedPosition(new DateTime(2024, 1, 6)));
            Assert.Equal(new DateTime(2024, 1, 6), axis.GetValueAt(0.5));
            Assert.True(double.IsNaN(axis.GetNormalizedPosition("not a date")));
        }
    }
}
