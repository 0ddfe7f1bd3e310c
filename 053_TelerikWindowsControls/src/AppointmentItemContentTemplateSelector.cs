using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls {
    /// <summary>
    /// Represents a template selector allowing developers to provide different visualization for AppointmentItem.
    /// </summary>
    public class AppointmentItemContentTemplateSelector : DataTemplateSelector {
        /// <summary>
        /// Gets or sets the DataTemplate used for regular AppointmentItems.
        /// </summary>
        public DataTemplate DefaultTemplate { get; set; }

        /// <summary>
        /// When overridden in a derived class, returns a DataTemplate based on custom logic.
        /// </summary>
        /// <param name="item">The data object for which to select the template.</param>
        /// <param name="container">The data-bound object.</param>
        /// <returns>
        /// Returns a DataTemplate or null. The default value is null.
        /// </returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            // Any item that is not a UIElement gets DefaultTemplate; UI elements go to the base
            // selector, which returns null.
            UIElement element = item as UIElement;
            if (element == null) {
                return this.DefaultTemplate;
            }
            return base.SelectTemplate(item, container);
        }
    }
}
