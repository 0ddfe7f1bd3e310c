namespace Telerik.Windows.Controls.TimeSpanPicker
{
    using System;

    /// <summary>
    /// An object of this type will be passed to the handler of the SelectedItemChanged event
    /// of a TimeSpanComponent.
    /// </summary>
    public class TimeSpanComponentSelectedItemChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Either value is null when the component has no selection, for example when ticks fall
        /// below every item.
        /// </summary>
        private readonly object oldValue;
        private readonly object newValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="TimeSpanComponentSelectedItemChangedEventArgs"/> class.
        /// </summary>
        public TimeSpanComponentSelectedItemChangedEventArgs(object oldValue, object newValue)
        {
            this.oldValue = oldValue;
            this.newValue = newValue;
        }

        /// <summary>
        /// Gets the old SelectedItem of the TimeSpanComponent.
        /// </summary>
        public object OldValue
        {
            get
            {
                return this.oldValue;
            }
        }

        /// <summary>
        /// Gets the new SelectedItem of the TimeSpanComponent.
        /// </summary>
        public object NewValue
        {
            get
            {
                return this.newValue;
            }
        }
    }
}
