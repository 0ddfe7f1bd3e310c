using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Data;
using Xunit;

namespace Telerik.Windows.Controls.Chart.Tests
{
    public class SamplingTests
    {
        public class Reading
        {
            public DateTime Date { get; set; }

            public double Value { get; set; }
        }

        private static T Bound<T>(T function) where T : ChartAggregateFunction
        {
            function.SetDataPointBinding(new PropertyNameDataPointBinding("Value"));
            return function;
        }

        private static List<double?> Results(QueryableCollectionView view)
        {
            IGroupDescriptor sampling = view.GroupDescriptors.Last();
            return view.Groups.Cast<IGroup>().SelectRecursive(g => g.Subgroups).Where(g => !g.HasSubgroups)
                .Select(g => (double?)((AggregateFunctionsGroup)g).GetAggregateResults(sampling.GetAggregateFunctions()).Single().Value)
                .ToList();
        }

        [Fact]
        public void GroupsTakeTheFirstAndLastMembersWhateverTheirType()
        {
            var readings = new[] { 5.0, 1, 9, 4 }.Select((v, i) => new Reading { Date = new DateTime(2024, 1, i + 1), Value = v }).ToList();
            var view = new QueryableCollectionView(readings);
            var sampling = new ChartSamplingGroupDescriptor(3);
            var first = new MemberFirstFunction { FunctionName = "first" };
            first.SetDataPointBinding(new PropertyNameDataPointBinding("Date"));
            var last = new MemberLastFunction { FunctionName = "last" };
            last.SetDataPointBinding(new PropertyNameDataPointBinding("Value"));
            sampling.AggregateFunctions.Add(first);
            sampling.AggregateFunctions.Add(last);
            view.GroupDescriptors.Add(sampling);

            var results = view.Groups.Cast<AggregateFunctionsGroup>().Select(g => g.GetAggregateResults(sampling.AggregateFunctions)).ToList();

            Assert.Equal(new object[] { new DateTime(2024, 1, 1), new DateTime(2024, 1, 4) }, results.Select(r => r["first"].Value).ToArray());
            Assert.Equal(new object[] { 9.0, 4.0 }, results.Select(r => r["last"].Value).ToArray());
        }

        [Fact]
        public void ReadingsAreAveragedPerMonthWithinTheirYear()
        {
            var readings = new[]
            {
                new Reading { Date = new DateTime(2024, 1, 5), Value = 2 },
                new Reading { Date = new DateTime(2024, 1, 20), Value = 4 },
                new Reading { Date = new DateTime(2024, 3, 1), Value = 9 },
                new Reading { Date = new DateTime(2025, 1, 7), Value = 1 },
            };
            var view = new QueryableCollectionView(readings);
            view.GroupDescriptors.Add(new ChartDateTimeGroupDescriptor { Member = "Date", TimeUnit = SamplingTimeUnit.Year });
            var months = new ChartDateTimeGroupDescriptor { Member = "Date", TimeUnit = SamplingTimeUnit.Month };
            months.AggregateFunctions.Add(Bound(new ChartAverageFunction()));
            view.GroupDescriptors.Add(months);

            Assert.Equal(new double?[] { 3, 9, 1 }, Results(view));
        }

        [Fact]
        public void ThresholdSamplingTakesConsecutiveRunsOfTheGroupSize()
        {
            var readings = new[] { 5.0, 1, 7, 2, 8, 3, 4 }.Select(v => new Reading { Value = v }).ToList();
            var view = new QueryableCollectionView(readings);
            var sampling = new ChartSamplingGroupDescriptor(3);
            sampling.AggregateFunctions.Add(Bound(new ChartMaxFunction()));
            view.GroupDescriptors.Add(sampling);
            Assert.Equal(new double?[] { 7, 8, 4 }, Results(view));

            sampling.AggregateFunctions[0] = Bound(new ChartMinFunction());
            view.Refresh();
            Assert.Equal(new double?[] { 1, 2, 4 }, Results(view));
        }

        [Theory]
        [InlineData(SamplingTimeUnit.Month, 3, 2, 0)]
        [InlineData(SamplingTimeUnit.Month, 3, 4, 1)]
        [InlineData(SamplingTimeUnit.Month, 1, 4, 4)]
        [InlineData(SamplingTimeUnit.Quarter, 1, 11, 4)]
        [InlineData(SamplingTimeUnit.Hour, 24, 1, 0)]
        public void TimeUnitKeysCountUnitsFromOneWithinTheYear(SamplingTimeUnit unit, int interval, int month, long key)
        {
            Assert.Equal(key, ChartDateTimeGroupDescriptor.ExtractKey(new DateTime(2024, month, 1, 23, 0, 0), unit, interval));
        }

        [Fact]
        public void ATimeUnitIsNeededForTimeSampling()
        {
            Assert.Throws<InvalidOperationException>(() => ChartDateTimeGroupDescriptor.ExtractKey(DateTime.Today, SamplingTimeUnit.NONE, 1));
        }
    }
}
