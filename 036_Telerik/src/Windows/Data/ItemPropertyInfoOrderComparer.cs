/*
 * Compares ItemPropertyInfo objects by their DisplayAttribute order, through one shared instance.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
namespace Telerik.Windows.Data {
    internal sealed class ItemPropertyInfoOrderComparer : IComparer<ItemPropertyInfo> {
        /// <summary>
        /// This order is used for properties with no DisplayAttribute order, placing them after any
        /// explicit order below 10000.
        /// </summary>
        private const int DefaultColumnDisplayOrder = 10000;
        static ItemPropertyInfoOrderComparer() {
            Instance = new ItemPropertyInfoOrderComparer();
        }
        private ItemPropertyInfoOrderComparer() {
        }
        public static ItemPropertyInfoOrderComparer Instance {
            get;
            private set;
        }
        public int Compare(ItemPropertyInfo x, ItemPropertyInfo y) {
            // Equal orders compare as 0, so the relative position of such properties depends on
            // the sort that uses this comparer.
            return Comparer<int>.Default.Compare(x.Order() ?? ItemPropertyInfoOrderComparer.DefaultColumnDisplayOrder, y.Order() ?? ItemPropertyInfoOrderComparer.DefaultColumnDisplayOrder);
        }
    }
}
