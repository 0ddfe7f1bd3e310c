// Stands in for the growing list of the document-core library's data structures (Telerik.Windows.Documents.Core.Data),
// which the table grid of the document model uses for its map of occupied grid slots.
using System.Collections.Generic;

namespace Telerik.Windows.Documents.Core.Data
{
    /// <summary>
    /// A list read and written by index at any place: reading past the end gives the default value, writing past the
    /// end first fills the gap with default values.
    /// </summary>
    public class ExpandoList<T>
    {
        private readonly List<T> items = new List<T>();

        public int Count
        {
            get
            {
                return this.items.Count;
            }
        }

        public T this[int index]
        {
            get
            {
                return index < this.items.Count ? this.items[index] : default(T);
            }
            set
            {
                while (this.items.Count <= index)
                {
                    this.items.Add(default(T));
                }

                this.items[index] = value;
            }
        }
    }
}
