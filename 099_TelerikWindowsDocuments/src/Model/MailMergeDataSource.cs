namespace Telerik.Windows.Documents.Model
{
    using System;
    using System.Collections;
    using System.Linq;
    using System.Windows;
    using Telerik.Windows.Data;

    /// <summary>
    /// Represents a wrapper around the <see cref="MailMergeDataSource.ItemsSource"/> for easily accessing its members.
    /// </summary>
    public class MailMergeDataSource : DependencyObject
    {
        private readonly DataItemCollection itemsCollection;

        /// <summary>
        /// Identifies the <see cref="MailMergeDataSource.ItemsSource"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(
                "ItemsSource",
                typeof(IEnumerable),
                typeof(MailMergeDataSource),
                new PropertyMetadata(OnItemsSourcePropertyChanged));

        /// <summary>
        /// Occurs when the CurrentItem property has changed value.
        /// </summary>
        public event EventHandler CurrentItemChanged;

        /// <summary>
        /// Occurs when the ItemsSource property has changed value.
        /// </summary>
        public event EventHandler ItemsSourceChanged;

        /// <summary>
        /// Gets or sets the collection providing the data for mail-merging.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get
            {
                return (IEnumerable)this.GetValue(ItemsSourceProperty);
            }
            set
            {
                this.SetValue(ItemsSourceProperty, value);
            }
        }

        /// <summary>
        /// Gets the current item.
        /// </summary>
        /// <value>The current item.</value>
        public object CurrentItem
        {
            get
            {
                return this.itemsCollection.CurrentItem;
            }
        }

        /// <summary>
        /// Gets the index of the current item.
        /// </summary>
        public int CurrentItemIndex
        {
            get
            {
                return this.itemsCollection.CurrentPosition;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MailMergeDataSource" /> class.
        /// </summary>
        public MailMergeDataSource()
        {
            this.itemsCollection = new DataItemCollection();
            // Moves made by the collection itself also raise CurrentItemChanged.
            this.itemsCollection.CurrentChanged += this.ItemsCollection_CurrentChanged;
        }

        /// <summary>
        /// Sets the next item in the items source as a current item.
        /// </summary>
        public bool MoveToNext()
        {
            this.itemsCollection.MoveCurrentToNext();

            return this.EnsureIsValidPosition();
        }

        /// <summary>
        /// Sets the previous item in the items source as a current item.
        /// </summary>
        public bool MoveToPrevious()
        {
            this.itemsCollection.MoveCurrentToPrevious();
            
            return this.EnsureIsValidPosition();
        }

        /// <summary>
        /// Sets the item at the provided index in the items source as a current item.
        /// </summary>
        public bool MoveToIndex(int index)
        {
            this.itemsCollection.MoveCurrentToPosition(index);

            return this.EnsureIsValidPosition();
        }

        /// <summary>
        /// Sets the first item in the ItemsSource as a current item.
        /// </summary>
        public bool MoveToFirst()
        {
            return this.itemsCollection.MoveCurrentToFirst();
        }

        /// <summary>
        /// Sets the last item in the ItemsSource as a current item.
        /// </summary>
        public bool MoveToLast()
        {
            return this.itemsCollection.MoveCurrentToLast();
        }

        /// <summary>
        /// Gets the column names of the ItemsSource cllection in alphabetical order.
        /// </summary>
        /// <returns>The column names of the ItemsSource collection in alphabetical order.</returns>
        public string[] GetColumnNames()
        {
            return this.itemsCollection.ItemProperties.Select(i => i.DisplayName()).OrderBy(i => i).ToArray();
        }

        #region Helper methods

        /// <summary>
        /// Clamps a position outside the items back onto the nearest end and returns false so
        /// callers can stop iterating.
        /// </summary>
        private bool EnsureIsValidPosition()
        {
            if (this.itemsCollection.IsCurrentBeforeFirst)
            {
                this.itemsCollection.MoveCurrentToFirst();
                return false;
            }

            if (this.itemsCollection.IsCurrentAfterLast)
            {
                this.itemsCollection.MoveCurrentToLast();
                return false;
            }

            return true;
        }

        private static void OnItemsSourcePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            IEnumerable itemsSource = (IEnumerable)args.NewValue;

            MailMergeDataSource dataSource = (MailMergeDataSource)sender;
            // The old source is always cleared; a null new value leaves the collection empty.
            dataSource.itemsCollection.ClearItemsSource();
            if (itemsSource != null)
            {
                dataSource.itemsCollection.SetItemsSource(itemsSource);
            }            
            dataSource.OnItemsSourceChanged();
            // Always raised, because replacing the source resets the current item.
            dataSource.OnCurrentItemChanged();
        }

        private void ItemsCollection_CurrentChanged(object sender, EventArgs e)
        {
            this.OnCurrentItemChanged();
        }

        private void OnCurrentItemChanged()
        {
            if (this.CurrentItemChanged != null)
            {
                this.CurrentItemChanged(this, EventArgs.Empty);
            }
        }

        private void OnItemsSourceChanged()
        {
            if (this.ItemsSourceChanged != null)
            {
                this.ItemsSourceChanged(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
