using System.Windows;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>
	/// Represents an editor for a group of related <see cref="IPropertyDataAccessor"/> instances.
	/// </summary>
	public interface ICategoryEditorDataAccessor : IDataAccessor
	{
		/// <summary>
		/// Gets the template that is applied to the category editor.
		/// </summary>
		DataTemplate EditorTemplate { get; }

		/// <summary>
		/// Gets the <see cref="ResourceDictionary"/> resource key for the template that is applied to the category editor.
		/// </summary>
		object EditorTemplateKey { get; }

		/// <summary>
		/// Gets the collection of edited <see cref="IPropertyDataAccessor"/> instances.
		/// </summary>
		PropertyDataAccessorCollection Properties { get; }
	}
}
