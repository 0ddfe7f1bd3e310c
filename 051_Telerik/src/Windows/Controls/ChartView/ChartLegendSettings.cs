/*
 * Holds the legend marker geometry and passes each change of it, or of a derived settings
 * property, to the chart series registered as listeners. A series registers through AddListener
 * and leaves through RemoveListener, and the listeners are kept in a WeakReferenceList.
 * NotifyListeners hands the changed property's name to each non-null listener and then cleans up
 * the list.
 */
using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Provides a base class for <see cref="DataPointLegendSettings"/> and <see cref="SeriesLegendSettings"/>.
    /// </summary>
    public abstract class ChartLegendSettings : InheritanceContextPropagator
    {
        /// <summary>
        /// Listener series, cleaned up before each add and after each notification.
        /// </summary>
        private readonly WeakReferenceList<ChartSeries> series;

        internal ChartLegendSettings()
        {
            this.series = new WeakReferenceList<ChartSeries>();
        }

        /// <summary>
        /// Gets or sets the geometry of the legend marker.
        /// </summary>
        /// <value>
        /// The marker geometry.
        /// </value>
        public Geometry MarkerGeometry
        {
            get
            {
                return (Geometry)this.GetValue(ChartLegendSettings.MarkerGeometryProperty);
            }
            set
            {
                this.SetValue(ChartLegendSettings.MarkerGeometryProperty, value);
            }
        }

        internal void AddListener(ChartSeries listener)
        {
            this.series.CleanUp();
            this.series.Add(listener);
        }

        internal void RemoveListener(ChartSeries listener)
        {
            this.series.Remove(listener);
        }

        internal void NotifyListeners(string propertyName)
        {
            // An entry can come back null, so each one is checked before it is told which property
            // changed.
            foreach (var series in this.series)
            {
                if (series != null)
                {
                    series.OnLegendSettingsPropertyChanged(propertyName);
                }
            }
            // Cleaning up after the loop keeps the list unchanged while it is being enumerated.
            this.series.CleanUp();
        }

        internal const string MarkerGeometryPropertyName = "MarkerGeometry";
        /// <summary>
        /// Identifies the <see cref="MarkerGeometry"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MarkerGeometryProperty =
            DependencyProperty.Register(MarkerGeometryPropertyName,
            typeof(Geometry),
            typeof(ChartLegendSettings),
            new PropertyMetadata(OnMarkerGeometryChanged));

        /// <summary>
        /// Any change, including clearing the geometry to null, reaches the listeners under
        /// MarkerGeometryPropertyName.
        /// </summary>
        private static void OnMarkerGeometryChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            ((ChartLegendSettings)target).NotifyListeners(MarkerGeometryPropertyName);
        }
    }
}
