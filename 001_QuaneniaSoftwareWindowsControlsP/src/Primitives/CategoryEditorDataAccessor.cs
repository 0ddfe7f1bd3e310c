using System.Windows;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
	/// <summary>
	/// Represents a special data accessor that is used to aid in categorized grids.
	/// </summary>
	public class CategoryEditorDataAccessor : ICategoryEditorDataAccessor {
		private string description;
		private string displayName;
		private PropertyDataAccessorCollection properties;
		private System.Windows.DataTemplate editorTemplate;
		private object editorTemplateKey;

		/// <summary>
		/// Initializes a new instance of the <see cref="CategoryEditorDataAccessor"/> class.
		/// </summary>
		/// <param name="displayName">The display name.</param>
		/// <param name="description">The description.</param>
		public CategoryEditorDataAccessor(string displayName, string description) {
			this.displayName = displayName;
			this.description = description;
		}

		/// <summary>
		/// Gets the description of the category.
		/// </summary>
		/// <value>The description of the category.</value>
		public string Description {
			get { return this.description; }
		}
		
		/// <summary>
		/// Gets the display name of the category.
		/// </summary>
		/// <value>The display name of the category.</value>
		public string DisplayName {
			get { return this.displayName; }
		}

		/// <summary>
		/// Gets the sort importance of the accessor relative to others being sorted.
		/// </summary>
		/// <value>
		/// The sort importance of the accessor relative to others being sorted.
		/// </value>
		/// <remarks>
		/// The default value is <see cref="PropertyGridSortImportance.CategoryEditor"/>.
		/// </remarks>
		public PropertyGridSortImportance SortImportance {
			get { return PropertyGridSortImportance.CategoryEditor; }
		}

		/// <summary>
		/// Gets the editor template used to edit the property.
		/// </summary>
		/// <value>The editor template used to edit the property.</value>
		public System.Windows.DataTemplate EditorTemplate {
			get { return this.editorTemplate; }
			set { this.editorTemplate = value; }
		}

		/// <summary>
		/// Gets the editor data template key.
		/// </summary>
		/// <value>The editor data template key.</value>
		public object EditorTemplateKey {
			get { return this.editorTemplateKey; }
			set { this.editorTemplateKey = value; }
		}

		/// <summary>
		/// Gets the collection of <see cref="IPropertyDataAccessor"/> objects in the category.
		/// </summary>
		/// <value>The collection of <see cref="IPropertyDataAccessor"/> objects in the category.</value>
		public PropertyDataAccessorCollection Properties {
			get {
				if (this.properties == null) this.properties = new PropertyDataAccessorCollection();
				return this.properties;
			}
		}

		/// <summary>
		/// Returns an instance of <see cref="CategoryEditorDataAccessor"/> that is configured based on the specified <see cref="CategoryEditor"/>.
		/// </summary>
		/// <param name="editor">The editor.</param>
		/// <returns>An instance of <see cref="CategoryEditorDataAccessor"/>.</returns>
		public static CategoryEditorDataAccessor FromCategoryEditor(CategoryEditor editor) {
			CategoryEditorDataAccessor result = new CategoryEditorDataAccessor(editor.DisplayName, editor.Description);
			result.EditorTemplate = editor.EditorTemplate;
			result.EditorTemplateKey = editor.EditorTemplateKey;
			return result;
		}
	}
}
