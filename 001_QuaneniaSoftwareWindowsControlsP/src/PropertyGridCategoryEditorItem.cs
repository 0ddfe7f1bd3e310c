using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Markup;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid
{
	/// <summary>
	/// Represents a specialized category that hosts a custom editor.
	/// </summary>
	[ContentProperty("Properties")]
	public class PropertyGridCategoryEditorItem : PropertyGridItem, ICategoryEditorDataAccessor
	{

		// Fields
		private PropertyDataAccessorCollection	properties;

		/// <summary>
		/// Identifies the <see cref="EditorTemplate"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty EditorTemplateProperty = DependencyProperty.Register("EditorTemplate", typeof(DataTemplate), typeof(PropertyGridCategoryEditorItem), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnValuePropertyChanged)));
		
		/// <summary>
		/// Identifies the <see cref="EditorTemplateKey"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty EditorTemplateKeyProperty = DependencyProperty.Register("EditorTemplateKey", typeof(object), typeof(PropertyGridCategoryEditorItem), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnResourceKeyPropertyChanged)));
		
		/// <summary>
		/// Initializes the static portion of the <see cref="PropertyGridCategoryEditorItem"/> class.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
		static PropertyGridCategoryEditorItem() {
            SortImportanceProperty.OverrideMetadata(typeof(PropertyGridCategoryEditorItem), new FrameworkPropertyMetadata(PropertyGridSortImportance.CategoryEditor));
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyGridCategoryEditorItem"/> class.
		/// </summary>
		public PropertyGridCategoryEditorItem()
		{
			this.properties = new PropertyDataAccessorCollection(this);
		}
		
		/// <summary>
		/// Gets or sets the editor data template.
		/// </summary>
		/// <value>A <see cref="DataTemplate"/> instance containing the editor data template.</value>
		public DataTemplate EditorTemplate {
			get { return (DataTemplate)GetValue(EditorTemplateProperty); }
			set { SetValue(EditorTemplateProperty, value); }
		}

		/// <summary>
		/// Gets or sets the key used to locate the editor data template.
		/// </summary>
		/// <value>An object, typically a <see cref="ComponentResourceKey"/> object, that should be used to locate the data template resource.  The value is ignored if the <see cref="EditorTemplate"/> property has been set.</value>
		public object EditorTemplateKey {
			get { return GetValue(EditorTemplateKeyProperty); }
			set { SetValue(EditorTemplateKeyProperty, value); }
		}
		
		/// <summary>
		/// Gets the collection of property objects in this category item.
		/// </summary>
		/// <value>A <see cref="PropertyDataAccessorCollection"/> containing child property items.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PropertyDataAccessorCollection Properties {
			get { return this.properties; }
		}

		/// <summary>
		/// Called when the edit data template changes.
		/// </summary>
		private static void OnValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			PropertyGridCategoryEditorItem owner = (PropertyGridCategoryEditorItem)d;
			owner.OnPropertyChanged("EditorTemplate");
		}

		/// <summary>
		/// Called when the edit template reference has changed.
		/// </summary>
		private static void OnResourceKeyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			PropertyGridCategoryEditorItem owner = (PropertyGridCategoryEditorItem)d;
			owner.OnPropertyChanged("EditorTemplateKey");
		}

		/// <summary>
		/// Returns an enumerator to the logical children.
		/// </summary>
		protected override IEnumerator LogicalChildren {
			get { return QuaneniaSoftware.Windows.LogicalTreeHelperExtended.Merge(base.LogicalChildren, Properties); }
		}

	}
}
