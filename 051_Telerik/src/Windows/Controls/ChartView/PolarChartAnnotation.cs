namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents the base class for all polar chart annotations. A polar annotation is defined by its <see cref="RadialAxis"/> and/or <see cref="PolarAxis"/>.
    /// </summary>
    public abstract class PolarChartAnnotation : ChartAnnotation
    {
        /// <summary>
        /// Hook for derived annotations to rebind when a chart axis is set; the base does nothing.
        /// </summary>
        internal virtual void ChartAxisChanged(Axis oldAxis, Axis newAxis)
        {
        }

        /// <summary>
        /// Is called when the current instance is attached to a chart.
        /// Notifies axes that the annotation is attached.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();
            // Assumes the owner is a polar chart; attaching to any other chart type makes chart
            // null and throws on the next line.
            RadPolarChart chart = this.chart as RadPolarChart;

            if (chart.RadialAxis != null)
            {
                // Passes null as the old axis because on attachment there was no previously bound
                // axis.
                this.ChartAxisChanged(null, chart.RadialAxis);
            }

            if (chart.PolarAxis != null)
            {
                this.ChartAxisChanged(null, chart.PolarAxis);
            }
        }
    }
}
