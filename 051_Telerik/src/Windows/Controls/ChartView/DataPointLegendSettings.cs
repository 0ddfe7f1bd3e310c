using System.ComponentModel;
using System.Windows;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents settings that are used by a series to create an item for each data point in the series legend container (<see cref="Telerik.Windows.Controls.Legend.RadLegend" />).
    /// </summary>
    public class DataPointLegendSettings : ChartLegendSettings
    {
        /// <summary>
        /// Creates the instance core.
        /// </summary>
        /// <returns></returns>
        protected override Freezable CreateInstanceCore()
        {
            // Freezable cloning creates the copy through this method, so it must return this
            // derived type.
            return new DataPointLegendSettings();
        }

        /// <summary>
        /// Gets or sets a <see cref="DataPointBinding" /> instance that when applied on a data point will return the value that will be used to create the legend item <see cref="Telerik.Windows.Controls.Legend.LegendItem.Content" />.
        /// </summary>
        /// <value>The title binding.</value>
        [TypeConverter(typeof(StringToDataPointBindingConverter))]
        public DataPointBinding TitleBinding
        {
            get
            {
                // Returns null while no title binding is set.
                return (DataPointBinding)this.GetValue(DataPointLegendSettings.TitleBindingProperty);
            }
            set
            {
                this.SetValue(DataPointLegendSettings.TitleBindingProperty, value);
            }
        }

        internal const string TitleBindingPropertyName = "TitleBinding";
        /// <summary>
        /// Identifies the <see cref="P:Telerik.Windows.Controls.ChartView.DataPointLegendSettings.TitleBinding"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TitleBindingProperty =
            DependencyProperty.Register(TitleBindingPropertyName,
            typeof(DataPointBinding),
            typeof(DataPointLegendSettings),
            new PropertyMetadata(OnTitleBindingChanged));

        /// <summary>
        /// Fires only when a different binding object is assigned. Changing members inside the
        /// current binding notifies no series.
        /// </summary>
        private static void OnTitleBindingChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            ((DataPointLegendSettings)target).NotifyListeners(TitleBindingPropertyName);
        }
    }
}
