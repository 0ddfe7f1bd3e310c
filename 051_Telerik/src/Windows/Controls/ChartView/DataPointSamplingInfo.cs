using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    ///  Represents information about an item that is part of a <see cref="DataPointSamplingInfo"/>.
    /// </summary>
    public class DataPointSamplingInfo : IEnumerable<object>
    {
        /// <summary>
        /// The sample group this info was built from.
        /// </summary>
        private AggregateFunctionsGroup group;
        private List<object> items;

        /// <summary>
        /// Items are read once here, so Count, the indexer and both enumerators all see the same
        /// list.
        /// </summary>
        public DataPointSamplingInfo(AggregateResultCollection resultCollection, AggregateFunctionsGroup group)
        {
            this.AggregateResultCollection = resultCollection;
            this.group = group;
            // The result of the cast is stored as is and used by every member below.
            items = this.group.Items.ToObjectList() as List<object>;
        }

        /// <summary>
        /// Allows to access the aggregate results of the calculated sample.
        /// </summary>
        public AggregateResultCollection AggregateResultCollection { get; set; }

        /// <summary>
        /// Returns the count of items in the calculated sample.
        /// </summary>
        public int Count
        {
            get
            {
                return items.Count;
            }
        }

        /// <summary>
        /// Allows to access the a specific item from the calculated sample.
        /// </summary>
        /// <param name="index">The zero-based index from which to take the data item.</param>
        /// <returns>The specified item in the sample grouped by the aggregate functions.</returns>
        public object this[int index]
        {
            get
            {
                return items[index];
            }
        }

        /// <summary>
        /// Returns an enumerator for the items collection.
        /// </summary>
        /// <returns>An enumerator for the items collection.</returns>
        public IEnumerator<object> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator for the items collection.
        /// </summary>
        /// <returns>An enumerator for the items collection.</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator yields the same items, in the same order, as the generic
            // one.
            foreach (var item in items)
            {
                yield return item;
            }
        }
    }
}
