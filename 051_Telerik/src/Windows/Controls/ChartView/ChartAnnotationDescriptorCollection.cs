using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents a collection of <see cref="ChartAnnotationDescriptor"/> instances.
    /// </summary>
    public class ChartAnnotationDescriptorCollection : ObservableCollection<ChartAnnotationDescriptor>
    {
        /// <summary>
        /// Occures when a decriptor notifies that its properties are changed.
        /// </summary>
        internal event EventHandler DescriptorPropertyChanged;

        /// <summary>
        /// Removes all elements from the collection.
        /// </summary>
        protected override void ClearItems()
        {
            // ObservableCollection's reset event carries no old items, so handlers must be
            // detached here while the items are still present.
            this.DetachDescriptorPropertyChanged(this);
            base.ClearItems();
        }

        /// <summary>
        /// Raises the collection changed event and updates the subscriptions to the changed descriptors.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Subscriptions are updated after raising the event; handlers run before old items are
            // detached or new ones attached.
            base.OnCollectionChanged(e);

            if (e.OldItems != null)
            {
                this.DetachDescriptorPropertyChanged(e.OldItems);
            }

            if (e.NewItems != null)
            {
                foreach (ChartAnnotationDescriptor descriptor in e.NewItems)
                {
                    // Each added descriptor is subscribed, so a style change on it triggers the
                    // collection-level event.
                    descriptor.PropertyChanged += Descriptor_PropertyChanged;
                }
            }
        }

        private void DetachDescriptorPropertyChanged(IEnumerable collection)
        {
            foreach (ChartAnnotationDescriptor descriptor in collection)
            {
                descriptor.PropertyChanged -= Descriptor_PropertyChanged;
            }
        }

        private void Descriptor_PropertyChanged(object sender, EventArgs e)
        {
            this.RaiseDescriptorPropertyChanged();
        }

        private void RaiseDescriptorPropertyChanged()
        {
            var handler = this.DescriptorPropertyChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
