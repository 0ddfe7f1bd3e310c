namespace Telerik.Windows.Controls.TimeSpanPicker
{
    using System;

    /// <summary>
    /// An object of this type will be passed to the handler of the ValueChanged event
    /// of RadTimeSpanPicker.
    /// </summary>
    public class ValueChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Either value is null when the picker has no value.
        /// </summary>
        private readonly TimeSpan? oldValue;
        private readonly TimeSpan? newValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="ValueChangedEventArgs" /> class.
        /// </summary>
        public ValueChangedEventArgs(TimeSpan? oldValue, TimeSpan? newValue)
        {
            this.oldValue = oldValue;
            this.newValue = newValue;
        }

        /// <summary>
        /// Gets the old Value of the control.
        /// </summary>
        public TimeSpan? OldValue
        {
            get
            {
                return this.oldValue;
            }
        }

        /// <summary>
        /// Gets the new Value of the control.
        /// </summary>
        public TimeSpan? NewValue
        {
            get
            {
                return this.newValue;
            }
        }
    }
}
