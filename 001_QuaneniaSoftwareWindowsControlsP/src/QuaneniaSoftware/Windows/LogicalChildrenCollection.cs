using System;
using System.Collections.Generic;

namespace QuaneniaSoftware.Windows {

	/// <summary>
	/// Represents a collection whose items are logical children of the <see cref="ILogicalParent"/> that owns it.
	/// </summary>
	/// <typeparam name="T">The type of the items.</typeparam>
	public class LogicalChildrenCollection<T> : DeferrableObservableCollection<T> {

		private ILogicalParent parent;

		/// <summary>
		/// Initializes a new instance of the <see cref="LogicalChildrenCollection{T}"/> class.
		/// </summary>
		/// <param name="parent">The owner of the items; <c>null</c> for a collection outside the logical tree.</param>
		public LogicalChildrenCollection(ILogicalParent parent) {
			this.parent = parent;
		}

		/// <summary>
		/// Removes all items, taking each out of the logical tree.
		/// </summary>
		protected override void ClearItems() {
			List<T> removed = new List<T>(this);
			base.ClearItems();
			foreach (T item in removed)
				this.OnItemRemoved(item);
		}

		/// <summary>
		/// Inserts an item, adding it to the logical tree.
		/// </summary>
		protected override void InsertItem(int index, T item) {
			base.InsertItem(index, item);
			this.OnItemAdded(item);
		}

		/// <summary>
		/// Removes an item, taking it out of the logical tree.
		/// </summary>
		protected override void RemoveItem(int index) {
			T item = this[index];
			base.RemoveItem(index);
			this.OnItemRemoved(item);
		}

		/// <summary>
		/// Replaces an item, swapping the two in the logical tree.
		/// </summary>
		protected override void SetItem(int index, T item) {
			T oldItem = this[index];
			base.SetItem(index, item);
			this.OnItemRemoved(oldItem);
			this.OnItemAdded(item);
		}

		private void OnItemAdded(T item) {
			if ((this.parent != null) && (item != null))
				this.parent.AddLogicalChild(item);
		}

		private void OnItemRemoved(T item) {
			if ((this.parent != null) && (item != null))
				this.parent.RemoveLogicalChild(item);
		}
	}
}
