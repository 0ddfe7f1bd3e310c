/*
 * Orders items by the index of their first match in the list given to the constructor; IndexOf
 * returns -1 for absent items, so they sort before present ones.
 */
using System;
using System.Collections.Generic;

namespace Telerik.Windows.Controls
{
    public class SortByIndexComparer<T> : IComparer<T>
    {
        IList<T> source;

        public SortByIndexComparer(IList<T> source)
        {
            this.source = source;
        }
        public int Compare(T app1, T app2)
        {
            var index1 = source.IndexOf(app1);
            var index2 = source.IndexOf(app2);
            return index1.CompareTo(index2);
        }
    }
}
