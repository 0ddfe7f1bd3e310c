using System;
using System.Windows;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents a series descriptor for categorical series.
    /// </summary>
    public class CategoricalSeriesDescriptor : CategoricalSeriesDescriptorBase
    {
        /// <summary>
        /// Gets or sets the value path.
        /// </summary>
        /// <value>The value path.</value>
        public string ValuePath
        {
            get
            {
                return this.GetValue(ValuePathProperty) as string;
            }
            set
            {
                this.SetValue(ValuePathProperty, value);
            }
        }

        internal const string ValuePathPropertyName = "ValuePath";

        /// <summary>
        /// Identifies the ValuePath dependency property.
        /// </summary>
        public static readonly DependencyProperty ValuePathProperty = DependencyProperty.Register(
            ValuePathPropertyName,
            typeof(string),
            typeof(CategoricalSeriesDescriptor),
            new PropertyMetadata(null, OnValuePathChanged));

        /// <summary>
        /// Overrides the <see cref="ChartSeriesDescriptor.CreateInstanceCore" /> method and returns a new instance
        /// using the data from this facade.
        /// </summary>
        /// <param name="context">The context object that will be used as initialization data.</param>
        /// <returns></returns>
        protected override ChartSeries CreateInstanceCore(object context)
        {
            // The cast requires the created instance to be a CategoricalSeries. A null result
            // passes the cast and is handled below.
            CategoricalSeries series = (CategoricalSeries)base.CreateInstanceCore(context);

            // When the base creates no series, return null without applying any bindings.
            if (series == null)
            {
                return null;
            }

            string valuePath = this.ValuePath;
            // A null or empty ValuePath leaves ValueBinding as the base creation left it. It does
            // not clear the binding.
            if (!string.IsNullOrEmpty(valuePath))
            {
                series.ValueBinding = new PropertyNameDataPointBinding(valuePath);
            }

            string categoryPath = this.CategoryPath;
            // CategoryPath is handled the same way: an empty path keeps whatever CategoryBinding
            // the series already has.
            if (!string.IsNullOrEmpty(categoryPath))
            {
                series.CategoryBinding = new PropertyNameDataPointBinding(categoryPath);
            }
            return series;
        }

        private static void OnValuePathChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            CategoricalSeriesDescriptor descriptorBase = (CategoricalSeriesDescriptor)target;
            descriptorBase.RaisePropertyChanged(ValuePathPropertyName);
        }

        /// <summary>
        /// Gets the default type for the series instances that will be created from the descriptor.
        /// </summary>
        /// <value>The default type.</value>
        public override Type DefaultType
        {
            get
            {
                // Created instances must be CategoricalSeries for the cast in CreateInstanceCore,
                // so the default type has to satisfy that.
                return typeof(BarSeries);
            }
        }
    }
}
