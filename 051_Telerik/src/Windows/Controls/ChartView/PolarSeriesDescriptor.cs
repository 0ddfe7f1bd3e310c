using System;
using System.Windows;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents a series descriptor for Polar charts.
    /// </summary>
    public class PolarSeriesDescriptor : PolarSeriesDescriptorBase
    {
        /// <summary>
        /// Gets or sets the angle path.
        /// </summary>
        /// <value>The angle path.</value>
        public string AnglePath
        {
            get
            {
                return this.GetValue(AnglePathProperty) as string;
            }
            set
            {
                this.SetValue(AnglePathProperty, value);
            }
        }

        internal const string AnglePathPropertyName = "AnglePath";

        /// <summary>
        /// Identifies the AnglePath dependency property.
        /// </summary>
        public static readonly DependencyProperty AnglePathProperty = DependencyProperty.Register(
            AnglePathPropertyName,
            typeof(string),
            typeof(PolarSeriesDescriptor),
            new PropertyMetadata(null, OnAnglePathChanged));

        /// <summary>
        /// Overrides the <see cref="ChartSeriesDescriptor.CreateInstanceCore" /> method and returns a new instance
        /// using the data from this facade.
        /// </summary>
        /// <param name="context">The context object that will be used as initialization data.</param>
        /// <returns></returns>
        protected override ChartSeries CreateInstanceCore(object context)
        {
            // The cast requires the created instance to be a PolarPointSeries. A null result
            // passes the cast and is returned below.
            PolarPointSeries series = (PolarPointSeries)base.CreateInstanceCore(context);

            if (series == null)
            {
                // Without a series there is nothing to bind.
                return null;
            }

            string valuePath = this.ValuePath;
            // A null or empty ValuePath keeps the series' existing ValueBinding instead of
            // clearing it.
            if (!string.IsNullOrEmpty(valuePath))
            {
                series.ValueBinding = new PropertyNameDataPointBinding(valuePath);
            }

            string anglePath = this.AnglePath;
            // An empty AnglePath likewise keeps the existing AngleBinding. The angle and value
            // bindings are set independently.
            if (!string.IsNullOrEmpty(anglePath))
            {
                series.AngleBinding = new PropertyNameDataPointBinding(anglePath);
            }
            return series;
        }

        /// <summary>
        /// Forwards every AnglePath value change as an AnglePath property change.
        /// </summary>
        private static void OnAnglePathChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            PolarSeriesDescriptor descriptorBase = (PolarSeriesDescriptor)target;
            descriptorBase.RaisePropertyChanged(AnglePathPropertyName);
        }

        /// <summary>
        /// Gets the default type for the series instances that will be created from the descriptor.
        /// </summary>
        /// <value>The default type.</value>
        public override Type DefaultType
        {
            get
            {
                // Must stay a PolarPointSeries, or the default creation path fails the cast in
                // CreateInstanceCore.
                return typeof(PolarPointSeries);
            }
        }
    }
}
