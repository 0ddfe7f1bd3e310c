using QuaneniaSoftware.Windows;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {

	/// <summary>
	/// Represents a collection of <see cref="ListModifierActionBase{T}"/> objects.
	/// </summary>
	public class ListModifierActionCollection<T> : DeferrableObservableCollection<ListModifierActionBase<T>> {
		private IList<T> parent;

		/// <summary>
		/// Initializes a new instance of the <see cref="ListModifierActionCollection{T}"/> class.
		/// </summary>
		/// <param name="parent">The parent <see cref="IList{T}"/>.</param>
		public ListModifierActionCollection(IList<T> parent) {
			if (parent == null) throw new ArgumentNullException("parent");

			this.Parent = parent;
		}

		/// <summary>
		/// Removes all elements from the <see cref="Collection{T}" />.
		/// </summary>
		protected override void ClearItems() {
			// Clearing is not supported since descendant classes usually use indexes to track actions
		}

		/// <summary>
		/// Performs the action of the specified item on the parent list.
		/// </summary>
		/// <param name="index">The zero-based index at which <paramref name="item" /> should be inserted.</param>
		/// <param name="item">The action to perform. The value can be <c>null</c>.</param>
		protected override void InsertItem(int index, ListModifierActionBase<T> item) {
			if (item != null) item.PerformAction(this.Parent);
		}

		/// <summary>
		/// Removes the element at the specified index of the <see cref="Collection{T}" />.
		/// </summary>
		/// <param name="index">The zero-based index of the element to remove.</param>
		protected override void RemoveItem(int index) {
			// Removing is not supported since descendant classes usually use indexes to track actions
		}

		/// <summary>
		/// Gets the parent <see cref="IList{T}"/>.
		/// </summary>
		public IList<T> Parent {
			get { return this.parent; }
			private set { this.parent = value; }
		}

		/// <summary>
		/// Performs the action of the specified item on the parent list.
		/// </summary>
		/// <param name="index">The zero-based index of the element to replace.</param>
		/// <param name="item">The action to perform. The value can be <c>null</c>.</param>
		protected override void SetItem(int index, ListModifierActionBase<T> item) {
			if (item != null) item.PerformAction(this.Parent);
		}
	}

}
