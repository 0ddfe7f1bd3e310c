namespace Telerik.Windows.Documents.Model
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// A typed view of the children of a document element: every operation goes to the wrapped
    /// <see cref="DocumentElementCollection"/>, which keeps the children in the layout box tree.
    /// </summary>
    public abstract class SpecializedDocumentElementCollection<T> : ICollection<T>
        where T : DocumentElement
    {
        private readonly DocumentElementCollection innerCollection;

        protected SpecializedDocumentElementCollection(DocumentElementCollection toWrap)
        {
            this.innerCollection = toWrap;
        }

        /// <summary>
        /// Raised after a child is added, detached or removed, or the collection is cleared.
        /// </summary>
        public event EventHandler CollectionChanged;

        public T First
        {
            get
            {
                return this.FirstOrDefault();
            }
        }

        public T Last
        {
            get
            {
                return this.LastOrDefault();
            }
        }

        public int Count
        {
            get
            {
                return this.innerCollection.Count;
            }
        }

        public bool IsEmpty
        {
            get
            {
                return this.innerCollection.IsEmpty;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public void Add(T item)
        {
            this.VerifyChildrenOverride(item);
            this.innerCollection.Add(item);
            this.OnCollectionChanged();
        }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (T item in items.ToList())
            {
                this.Add(item);
            }
        }

        public void AddBefore(T item, T newItem)
        {
            this.VerifyChildrenOverride(newItem);
            this.innerCollection.AddBefore(item, newItem);
            this.OnCollectionChanged();
        }

        public void AddAfter(T item, T newItem)
        {
            this.VerifyChildrenOverride(newItem);
            this.innerCollection.AddAfter(item, newItem);
            this.OnCollectionChanged();
        }

        public bool Detach(T item)
        {
            bool detached = this.innerCollection.Detach(item);
            if (detached)
            {
                this.OnCollectionChanged();
            }

            return detached;
        }

        public bool Remove(T item)
        {
            bool removed = this.innerCollection.Remove(item);
            if (removed)
            {
                this.OnCollectionChanged();
            }

            return removed;
        }

        public void Clear()
        {
            this.innerCollection.Clear();
            this.OnCollectionChanged();
        }

        public bool Contains(T item)
        {
            return item != null && item.Parent == this.innerCollection.Owner;
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            foreach (T item in this)
            {
                array[arrayIndex++] = item;
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return this.innerCollection.Cast<T>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Checks an item before it is added; throws when the item may not be a child here.
        /// </summary>
        protected virtual void VerifyChildrenOverride(T item)
        {
        }

        private void OnCollectionChanged()
        {
            if (this.CollectionChanged != null)
            {
                this.CollectionChanged(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The sections of a document.
    /// </summary>
    public class SectionCollection : SpecializedDocumentElementCollection<Section>
    {
        public SectionCollection(DocumentElementCollection toWrap)
            : base(toWrap)
        {
        }
    }

    /// <summary>
    /// The blocks (paragraphs and tables) of a block container.
    /// </summary>
    public class BlockCollection : SpecializedDocumentElementCollection<Block>
    {
        public BlockCollection(DocumentElementCollection toWrap)
            : base(toWrap)
        {
        }
    }

    /// <summary>
    /// The rows of a table.
    /// </summary>
    public class TableRowCollection : SpecializedDocumentElementCollection<TableRow>
    {
        public TableRowCollection(DocumentElementCollection toWrap)
            : base(toWrap)
        {
        }
    }

    /// <summary>
    /// The cells of a table row.
    /// </summary>
    public class TableCellCollection : SpecializedDocumentElementCollection<TableCell>
    {
        public TableCellCollection(DocumentElementCollection toWrap)
            : base(toWrap)
        {
        }
    }
}
