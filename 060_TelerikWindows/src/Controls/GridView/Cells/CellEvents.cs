using System.Windows.Controls;
using Telerik.Windows.Automation.Peers;

namespace Telerik.Windows.Controls.GridView.Cells
{
    /// <summary>
    /// Represents a base RoutedEventArgs type used by some events raised from cells.
    /// </summary>
    public class CellRoutedEventArgs : Telerik.Windows.RadRoutedEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CellRoutedEventArgs"/> class.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        public CellRoutedEventArgs(object oldValue, object newValue)
        {
            // Both values are stored as given; null is allowed for either.
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }

        /// <summary>
        /// Gets the old value in edit situations.
        /// </summary>
        public object OldValue { get; private set; }

        /// <summary>
        /// Gets the new value in edit situations.
        /// </summary>
        public object NewValue { get; private set; }
    }

    /// <summary>
    /// Represents a base RoutedEventArgs type used by some cell validation-related events raised by cells.
    /// </summary>
    public class CellValidatingRoutedEventArgs : CellRoutedEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CellValidatingRoutedEventArgs"/> class.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        public CellValidatingRoutedEventArgs(object oldValue, object newValue)
            : base(oldValue, newValue)
        {
        }

        /// <summary>
        /// Gets or sets the validation result.
        /// </summary>
        public ValidationResult ValidationResult { get; set; }
    }
}
