using System.Collections;
using System.Collections.Generic;

namespace QuaneniaSoftware.Windows {

	/// <summary>
	/// Provides helper methods for the logical tree.
	/// </summary>
	public static class LogicalTreeHelperExtended {

		/// <summary>
		/// Returns the logical children of a base class followed by the non-null items of a collection.
		/// </summary>
		/// <param name="children">The logical children of the base class; may be <c>null</c>.</param>
		/// <param name="items">The items to append; may be <c>null</c>.</param>
		/// <returns>An enumerator over both.</returns>
		public static IEnumerator Merge(IEnumerator children, IEnumerable items) {
			List<object> result = new List<object>();
			if (children != null) {
				while (children.MoveNext())
					result.Add(children.Current);
			}
			if (items != null) {
				foreach (object item in items) {
					if (item != null)
						result.Add(item);
				}
			}
			return result.GetEnumerator();
		}

		/// <summary>
		/// Returns the logical children of a base class followed by a single child, if it is not <c>null</c>.
		/// </summary>
		/// <param name="children">The logical children of the base class; may be <c>null</c>.</param>
		/// <param name="child">The child to append; may be <c>null</c>.</param>
		/// <returns>An enumerator over both.</returns>
		public static IEnumerator Merge(IEnumerator children, object child) {
			return Merge(children, (child != null) ? new object[] { child } : null);
		}
	}
}
