namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors {
	/// <summary>Represents a collection of <see cref="CategoryEditorProperty"/> objects.</summary>
	public class CategoryEditorPropertyCollection : QuaneniaSoftware.Windows.DeferrableObservableCollection<CategoryEditorProperty> {
	}

}
