using System;
using System.Windows;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents a series descriptor for Radar charts.
    /// </summary>
    public class RadarSeriesDescriptor : PolarSeriesDescriptorBase
    {
        /// <summary>
        /// Gets or sets the category path.
        /// </summary>
        /// <value>The category path.</value>
        public string CategoryPath
        {
            get
            {
                return this.GetValue(CategoryPathProperty) as string;
            }
            set
            {
                this.SetValue(CategoryPathProperty, value);
            }
        }

        /// <summary>
        /// This CategoryPath is a separate dependency property from the one on
        /// CategoricalSeriesDescriptorBase, because this class derives from the polar base. It is
        /// registered with RadarSeriesDescriptor as owner.
        /// </summary>
        internal const string CategoryPathPropertyName = "CategoryPath";

        /// <summary>
        /// Identifies the CategoryPath dependency property.
        /// </summary>
        public static readonly DependencyProperty CategoryPathProperty = DependencyProperty.Register(
            CategoryPathPropertyName,
            typeof(string),
            typeof(RadarSeriesDescriptor),
            new PropertyMetadata(null, OnCategoryPathChanged));

        /// <summary>
        /// Overrides the <see cref="ChartSeriesDescriptor.CreateInstanceCore" /> method and returns a new instance
        /// using the data from this facade.
        /// </summary>
        /// <param name="context">The context object that will be used as initialization data.</param>
        /// <returns></returns>
        protected override ChartSeries CreateInstanceCore(object context)
        {
            // The cast requires the created instance to be a RadarPointSeries. A null result
            // passes the cast and is returned below.
            RadarPointSeries series = (RadarPointSeries)base.CreateInstanceCore(context);

            if (series == null)
            {
                return null;
            }

            string valuePath = this.ValuePath;
            // A null or empty ValuePath keeps the existing ValueBinding.
            if (!string.IsNullOrEmpty(valuePath))
            {
                series.ValueBinding = new PropertyNameDataPointBinding(valuePath);
            }

            string categoryPath = this.CategoryPath;
            // An empty CategoryPath keeps the existing CategoryBinding. Each path is applied
            // independently of the other.
            if (!string.IsNullOrEmpty(categoryPath))
            {
                series.CategoryBinding = new PropertyNameDataPointBinding(categoryPath);
            }
            return series;
        }

        private static void OnCategoryPathChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            // Forwards every CategoryPath value change as a CategoryPath property change.
            RadarSeriesDescriptor descriptorBase = (RadarSeriesDescriptor)target;
            descriptorBase.RaisePropertyChanged(CategoryPathPropertyName);
        }

        /// <summary>
        /// Gets the default type for the series instances that will be created from the descriptor.
        /// </summary>
        /// <value>The default type.</value>
        public override Type DefaultType
        {
            get
            {
                // Must stay a RadarPointSeries to satisfy the cast in CreateInstanceCore.
                return typeof(RadarPointSeries);
            }
        }
    }
}
