using System.Collections.Specialized;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid {

	/// <summary>
	/// Represents the columns of a <see cref="TreeListView"/>; each column's <see cref="TreeListViewColumn.Index"/> follows its position.
	/// </summary>
	public class TreeListViewColumnCollection : DeferrableObservableCollection<TreeListViewColumn> {

		/// <summary>
		/// Renumbers the columns before the change is reported.
		/// </summary>
		/// <param name="e">Event data for the event.</param>
		protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e) {
			for (int index = 0; index < this.Count; index++) {
				if (this[index] != null)
					this[index].Index = index;
			}
			base.OnCollectionChanged(e);
		}
	}
}
