using System.Windows;

namespace Telerik.Windows.Controls.MaskedInput
{
    /// <summary>
    /// The class that will contain the new value
    /// and the new masked text of a changing value.
    /// </summary>
    public class RadMaskedInputValueChangingEventArgs : RadRoutedEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadMaskedInputValueChangingEventArgs"/> class.
        /// </summary>
        /// <param name="newValue">The new value.</param>
        /// <param name="maskedText">The new masked text.</param>
        /// <param name="routedEvent">The value changing event.</param>
        /// <param name="source">The source.</param>
        public RadMaskedInputValueChangingEventArgs(object newValue, string maskedText, RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
            // Both values are stored exactly as passed, without checks, so NewValue may be null
            // and MaskedText may be null or empty.
            this.NewValue = newValue;
            this.MaskedText = maskedText;
        }

        /// <summary>
        /// Gets the new value.
        /// </summary>
        public object NewValue { get; private set; }
        /// <summary>
        /// Gets the new masked text.
        /// </summary>
        public string MaskedText { get; private set; }

        /// <summary>
        /// This is the only settable member here, and it can be set only inside the assembly. The
        /// public NewValue and MaskedText are fixed once the event args are built.
        /// </summary>
        internal object ReverseValue { get; set; }
    }
}
