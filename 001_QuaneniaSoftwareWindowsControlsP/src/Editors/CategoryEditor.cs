using System.Windows;
using System.Windows.Markup;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors {

	/// <summary>
	/// Represents an editor that shows several properties of a category in one template.
	/// </summary>
	[ContentProperty("Properties")]
	public class CategoryEditor {

		private string category;
		private string description;
		private string displayName;
		private DataTemplate editorTemplate;
		private object editorTemplateKey;
		private CategoryEditorPropertyCollection properties;

		/// <summary>
		/// Gets or sets the category the editor is shown in; an empty string stands for the miscellaneous category.
		/// </summary>
		public string Category {
			get { return this.category; }
			set { this.category = value; }
		}

		/// <summary>
		/// Gets or sets the description of the editor.
		/// </summary>
		public string Description {
			get { return this.description; }
			set { this.description = value; }
		}

		/// <summary>
		/// Gets or sets the display name of the editor.
		/// </summary>
		public string DisplayName {
			get { return this.displayName; }
			set { this.displayName = value; }
		}

		/// <summary>
		/// Gets or sets the template of the editor.
		/// </summary>
		public DataTemplate EditorTemplate {
			get { return this.editorTemplate; }
			set { this.editorTemplate = value; }
		}

		/// <summary>
		/// Gets or sets the resource key of the template of the editor.
		/// </summary>
		public object EditorTemplateKey {
			get { return this.editorTemplateKey; }
			set { this.editorTemplateKey = value; }
		}

		/// <summary>
		/// Gets the properties that the editor shows.
		/// </summary>
		public CategoryEditorPropertyCollection Properties {
			get {
				if (this.properties == null)
					this.properties = new CategoryEditorPropertyCollection();
				return this.properties;
			}
		}

		/// <summary>
		/// Returns whether the editor shows the specified property: one of its <see cref="Properties"/>
		/// names it (by name, by type, or both; a criterion left <c>null</c> matches any value).
		/// </summary>
		/// <param name="propertyDataAccessor">The property.</param>
		/// <returns><c>true</c> if the editor shows the property.</returns>
		public virtual bool ConsumesProperty(IPropertyDataAccessor propertyDataAccessor) {
			if ((propertyDataAccessor == null) || (this.properties == null))
				return false;
			foreach (CategoryEditorProperty property in this.properties) {
				if ((property == null) || ((property.PropertyName == null) && (property.PropertyType == null)))
					continue;
				if (((property.PropertyName == null) || (property.PropertyName == propertyDataAccessor.ValueName))
					&& ((property.PropertyType == null) || (property.PropertyType == propertyDataAccessor.ValueType)))
					return true;
			}
			return false;
		}
	}
}
