namespace Telerik.Windows.Controls
{
    using System.Collections.Specialized;
    using System.Windows;

    /// <summary>
    /// Represents a collection of TimeSpan components.
    /// </summary>
    public sealed class TimeSpanComponentCollection : FreezableCollection<TimeSpanComponentBase>
    {
        /// <summary>
        /// Raised when components are added or removed.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add { ((INotifyCollectionChanged)this).CollectionChanged += value; }
            remove { ((INotifyCollectionChanged)this).CollectionChanged -= value; }
        }

        /// <summary>
        /// When implemented in a derived class, creates a new instance of the <see cref="T:System.Windows.Freezable" /> derived class.
        /// </summary>
        /// <returns>
        /// The new instance.
        /// </returns>
        protected override Freezable CreateInstanceCore()
        {
            // Freezable cloning requires the derived collection type to create itself, otherwise
            // clones would lose their type.
            return new TimeSpanComponentCollection();
        }
    }
}
