using System.ComponentModel;
using System.Linq;
using Telerik.Charting;
using Telerik.Windows.Controls.ChartView;
using Xunit;

namespace Telerik.Windows.Controls.Chart.Tests
{
    public class IndicatorTests
    {
        public class Quote
        {
            public double High { get; set; }

            public double Low { get; set; }

            public double Close { get; set; }
        }

        private class Model : ChartSeriesModel<CategoricalDataPoint>
        {
        }

        private class Series : ISeries
        {
            public ISeriesModel Model { get; } = new Model();

            public IChart Chart
            {
                get { return null; }
            }

            public ChartSeriesSamplingDataSource SamplingDataSource { get; set; }

            public void OnDataBindingComplete()
            {
            }

            public void OnDataItemPropertyChanged(DataPointBindingEntry entry, PropertyChangedEventArgs e)
            {
            }
        }

        private static double?[] Values(ChartSeriesDataSource source)
        {
            return source.Owner.Model.DataPoints.Cast<CategoricalDataPoint>().Select(p => p.Value).ToArray();
        }

        [Fact]
        public void MovingAveragesAverageTheLastPeriodOfValues()
        {
            var values = new[] { 2.0, 4, 6, 8 }.Select(v => new Quote { Close = v }).ToArray();
            var simple = new MovingAverageIndicatorDataSource { Owner = new Series(), Period = 2, ValueBinding = new PropertyNameDataPointBinding("Close") };
            simple.ItemsSource = values;
            Assert.Equal(new double?[] { 2, 3, 5, 7 }, Values(simple));

            var exponential = new ExponentialMovingAverageIndicatorDataSource { Owner = new Series(), Period = 2, ValueBinding = new PropertyNameDataPointBinding("Close") };
            exponential.ItemsSource = values;
            Assert.Equal(new double?[] { 2, 3, 5, 7 }, Values(exponential));

            exponential.IsModified = true;
            Assert.Equal(new double?[] { 2, 3, 4.5, 6.25 }, Values(exponential));
        }

        [Fact]
        public void TrueRangesReachToThePreviousClose()
        {
            var source = new TrueRangeIndicatorDataSource
            {
                Owner = new Series(),
                HighBinding = new PropertyNameDataPointBinding("High"),
                LowBinding = new PropertyNameDataPointBinding("Low"),
                CloseBinding = new PropertyNameDataPointBinding("Close"),
            };
            source.ItemsSource = new[]
            {
                new Quote { High = 10, Low = 8, Close = 9 },
                new Quote { High = 12, Low = 10, Close = 11 },
                new Quote { High = 10.5, Low = 9, Close = 10 },
            };

            Assert.Equal(new double?[] { 2, 3, 2 }, Values(source));
        }
    }
}
