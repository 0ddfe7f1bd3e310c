using System;

namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    /// <summary>
    /// Provides data for the events of <see cref="RichTextBoxCommandBase"/> derived classes.
    /// </summary>
    /// <typeparam name="T">The Type of the value of the property changed.</typeparam>
    public class StylePropertyChangedEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Gets the OldValue of the property changed.
        /// </summary>
        public T OldValue { get; private set; }

        /// <summary>
        /// Gets the NewValue of the property changed.
        /// </summary>
        public T NewValue { get; private set; }

        /// <summary>
        /// Initializes a new instance of the StylePropertyChangedEventArgs&lt;T&gt; class.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        public StylePropertyChangedEventArgs(T oldValue, T newValue)
        {
            // Values are stored as given. Either one may be null, or a placeholder such as
            // double.MaxValue.
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }
    }
}
