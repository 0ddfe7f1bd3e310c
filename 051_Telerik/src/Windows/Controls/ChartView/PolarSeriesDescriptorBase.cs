using System.Windows;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represnets the common series descriptor for polar charts.
    /// </summary>
    public class PolarSeriesDescriptorBase : ChartSeriesDescriptor
    {
        /// <summary>
        /// Gets or sets the value path.
        /// </summary>
        /// <value>The value path.</value>
        public string ValuePath
        {
            get
            {
                // Returns null while the property is unset, because the default value is null.
                return this.GetValue(ValuePathProperty) as string;
            }
            set
            {
                this.SetValue(ValuePathProperty, value);
            }
        }

        /// <summary>
        /// ValuePath is declared here once and shared by PolarSeriesDescriptor and
        /// RadarSeriesDescriptor. Both read it when creating a series.
        /// </summary>
        internal const string ValuePathPropertyName = "ValuePath";

        /// <summary>
        /// Identifies the ValuePath dependency property.
        /// </summary>
        public static readonly DependencyProperty ValuePathProperty = DependencyProperty.Register(
            ValuePathPropertyName,
            typeof(string),
            typeof(PolarSeriesDescriptorBase),
            new PropertyMetadata(null, OnValuePathChanged));

        /// <summary>
        /// Forwards every ValuePath value change as a ValuePath property change. This covers both
        /// derived polar descriptors.
        /// </summary>
        private static void OnValuePathChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            PolarSeriesDescriptorBase descriptorBase = (PolarSeriesDescriptorBase)target;
            descriptorBase.RaisePropertyChanged(ValuePathPropertyName);
        }
    }
}
