using System.Windows;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents a common series descriptor for categorical series (generally these with a CategoryAxis).
    /// </summary>
    public class CategoricalSeriesDescriptorBase : ChartSeriesDescriptor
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
        /// The same name registers the dependency property and is the name raised through
        /// RaisePropertyChanged, so both must stay identical.
        /// </summary>
        internal const string CategoryPathPropertyName = "CategoryPath";

        /// <summary>
        /// Identifies the CategoryPath dependency property.
        /// </summary>
        public static readonly DependencyProperty CategoryPathProperty = DependencyProperty.Register(
            CategoryPathPropertyName,
            typeof(string),
            typeof(CategoricalSeriesDescriptorBase),
            new PropertyMetadata(null, OnCategoryPathChanged));

        /// <summary>
        /// Forwards every CategoryPath value change as a CategoryPath property change. The cast
        /// holds because only this type owns the property.
        /// </summary>
        private static void OnCategoryPathChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            CategoricalSeriesDescriptorBase descriptorBase = (CategoricalSeriesDescriptorBase)target;
            descriptorBase.RaisePropertyChanged(CategoryPathPropertyName);
        }
    }
}
