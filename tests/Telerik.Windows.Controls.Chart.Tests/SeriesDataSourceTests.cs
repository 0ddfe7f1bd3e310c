using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Telerik.Charting;
using Telerik.Windows.Controls.ChartView;
using Xunit;

namespace Telerik.Windows.Controls.Chart.Tests
{
    public class SeriesDataSourceTests
    {
        public class Sale
        {
            public string Month { get; set; }

            public object Amount { get; set; }
        }

        public class Reading : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;

            public string Month { get; set; }

            public double Amount { get; set; }

            public bool IsWatched
            {
                get { return this.PropertyChanged != null; }
            }
        }

        private class CategoricalModel : ChartSeriesModel<CategoricalDataPoint>
        {
        }

        private class ScatterModel : ChartSeriesModel<ScatterDataPoint>
        {
        }

        private class ScatterBubbleModel : ChartSeriesModel<ScatterBubbleDataPoint>
        {
        }

        private class Series : ISeries
        {
            public Series(ISeriesModel model)
            {
                this.Model = model;
            }

            public ISeriesModel Model { get; private set; }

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

        [Fact]
        public void ACategoricalSeriesGetsAPointPerItemWithItsCategoryAndValue()
        {
            var model = new CategoricalModel();
            var source = new CategoricalSeriesDataSource
            {
                Owner = new Series(model),
                CategoryBinding = new PropertyNameDataPointBinding("Month"),
                ValueBinding = new PropertyNameDataPointBinding("Amount"),
            };
            var sales = new ObservableCollection<Sale> { new Sale { Month = "Jan", Amount = 12 }, new Sale { Month = "Feb", Amount = "n/a" } };

            source.ItemsSource = sales;
            sales.Add(new Sale { Month = "Mar", Amount = 3 });

            Assert.Equal(new object[] { "Jan", "Feb", "Mar" }, model.DataPoints.Cast<CategoricalDataPoint>().Select(p => p.Category).ToArray());
            Assert.Equal(new double?[] { 12, null, 3 }, model.DataPoints.Cast<CategoricalDataPoint>().Select(p => p.Value).ToArray());
            Assert.Equal(new[] { false, true, false }, model.DataPoints.Cast<CategoricalDataPoint>().Select(p => p.isEmpty).ToArray());

            source.ItemsSource = new[] { 7.5, 2 };
            Assert.Equal(new double?[] { 7.5, 2 }, model.DataPoints.Cast<CategoricalDataPoint>().Select(p => p.Value).ToArray());
            Assert.Null(model.DataPoints[0].Category);
        }

        [Fact]
        public void ClearingTheSourceUnhooksTheItemsItHeld()
        {
            var source = new CategoricalSeriesDataSource
            {
                Owner = new Series(new CategoricalModel()),
                CategoryBinding = new PropertyNameDataPointBinding("Month"),
                ValueBinding = new PropertyNameDataPointBinding("Amount"),
            };
            var reading = new Reading { Month = "Jan", Amount = 12 };
            var readings = new ObservableCollection<Reading> { reading };

            source.ItemsSource = readings;
            Assert.True(reading.IsWatched);

            readings.Clear();
            Assert.False(reading.IsWatched);
        }

        [Fact]
        public void ScatterItemsGiveTheirXAndYFromPointsArraysOrBindings()
        {
            var model = new ScatterModel();
            var source = new ScatterSeriesDataSource
            {
                Owner = new Series(model),
                XValueBinding = new PropertyNameDataPointBinding("Month"),
                YValueBinding = new PropertyNameDataPointBinding("Amount"),
            };

            source.ItemsSource = new object[] { new Point(1, 2), new double[] { 3, 4 }, new double?[] { 5, null }, new Sale { Month = "6", Amount = 7 } };

            Assert.Equal(new double?[] { 1, 3, 5, null }, model.DataPoints.Cast<ScatterDataPoint>().Select(p => p.XValue).ToArray());
            Assert.Equal(new double?[] { 2, 4, null, 7 }, model.DataPoints.Cast<ScatterDataPoint>().Select(p => p.YValue).ToArray());
        }

        [Fact]
        public void AScatterBubbleArrayWithoutASizeGivesANullSize()
        {
            var model = new ScatterBubbleModel();
            var source = new ScatterBubbleSeriesDataSource { Owner = new Series(model) };

            source.ItemsSource = new object[] { new double?[] { 1, 2, 3 }, new double?[] { 4, 5, null } };

            Assert.Equal(new double?[] { 3, null }, model.DataPoints.Cast<ScatterBubbleDataPoint>().Select(p => p.BubbleSize).ToArray());
        }
    }
}
