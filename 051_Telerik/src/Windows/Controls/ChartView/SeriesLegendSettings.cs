using System.Windows;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents settings that are used by a series to create an item for the series in the series legend container (<see cref="Telerik.Windows.Controls.Legend.RadLegend" />).
    /// </summary>
    public class SeriesLegendSettings : ChartLegendSettings
    {
        /// <summary>
        /// Creates the instance core.
        /// </summary>
        /// <returns></returns>
        protected override Freezable CreateInstanceCore()
        {
            // Freezable cloning creates the copy through this method, so it must return this
            // derived type.
            return new SeriesLegendSettings();
        }

        /// <summary>
        /// Gets or sets the legend title.
        /// </summary>
        /// <value>The title.</value>
        public string Title
        {
            get
            {
                // Returns null while no title is set.
                return (string)this.GetValue(SeriesLegendSettings.TitleProperty);
            }
            set
            {
                this.SetValue(SeriesLegendSettings.TitleProperty, value);
            }
        }

        internal const string TitlePropertyName = "Title";
        /// <summary>
        /// Identifies the <see cref="P:Telerik.Windows.Controls.ChartView.SeriesLegendSettings.Title"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register(TitlePropertyName,
            typeof(string),
            typeof(SeriesLegendSettings),
            new PropertyMetadata(OnLegendTitleChanged));

        /// <summary>
        /// Fires only when the new title differs from the current one. Assigning an equal string
        /// notifies no series.
        /// </summary>
        private static void OnLegendTitleChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            ((SeriesLegendSettings)target).NotifyListeners(TitlePropertyName);
        }
    }
}
