namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors {
	/// <summary>Represents a collection of <see cref="CategoryEditor"/> objects.</summary>
	public class CategoryEditorCollection : QuaneniaSoftware.Windows.DeferrableObservableCollection<CategoryEditor> {
	}

}
