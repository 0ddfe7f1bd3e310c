namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>
	/// Represents a collection of <see cref="PropertyEditorStyle"/> objects.
	/// </summary>
	public class PropertyEditorStyleCollection : DeferrableObservableCollection<PropertyEditorStyle>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyEditorStyleCollection"/> class.
		/// </summary>
		public PropertyEditorStyleCollection()
			: base()
		{
		}
	}
}
