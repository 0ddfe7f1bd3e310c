namespace Telerik.Windows.Controls.ScheduleView
{
    using System.ComponentModel;

    /// <summary>
    /// Gets a generic item that represents a name and its associated value as well as possible to be in a selection state.
    /// </summary>
    /// <typeparam name="T">The type of the value that this item holds.</typeparam>
    public class NameValueItem<T> : INotifyPropertyChanged
    {
        private readonly string name;
        private readonly T value;
        private bool isSelected;

        /// <summary>
        /// Initializes a new instance of the NameValueItem class.
        /// </summary>
        /// <param name="value">The value to be associated with the name of the current instance.</param>
        /// <param name="name">The name of the instance.</param>
        public NameValueItem(T value, string name)
            : this(value, name, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the NameValueItem class.
        /// </summary>
        /// <param name="value">The value to be associated with the name of the current instance.</param>
        /// <param name="name">The name of the instance.</param>
        /// <param name="isSelected">Indicates whether the item is selected.</param>
        public NameValueItem(T value, string name, bool isSelected)
        {
            this.value = value;
            this.name = name;
            this.isSelected = isSelected;
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets whether the item is selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }

            // The equality check means setting the same value raises no change notification.
            set
            {
                if (this.isSelected != value)
                {
                    this.isSelected = value;
                    this.OnPropertyChanged("IsSelected");
                }
            }
        }

        /// <summary>
        /// Gets the name of the item.
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
        }

        /// <summary>
        /// Gets the value that a currently selected item holds.
        /// </summary>
        public T Value
        {
            get
            {
                return this.value;
            }
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        /// <param name="propertyName">The name of the property that has changed.</param>
        protected void OnPropertyChanged(string propertyName)
        {
            // Without subscribers the call does nothing.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
