using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid {

	/// <summary>
	/// Represents a control that shows the properties of an object in a name column and a value column,
	/// grouped by category, and lets them be edited.
	/// </summary>
	public class PropertyGrid : TreeListView {

		/// <summary>
		/// Identifies the <see cref="SelectedObject"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SelectedObjectProperty = DependencyProperty.Register("SelectedObject", typeof(object), typeof(PropertyGrid), new FrameworkPropertyMetadata(null, delegate(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			((PropertyGrid)d).RefreshAccessors();
		}));

		private IDataFactory dataFactory = new TypeDescriptorFactory();
		private bool isCategorized = true;
		private PropertyEditorCollection propertyEditors = new PropertyEditorCollection();

		static PropertyGrid() {
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(PropertyGrid), new FrameworkPropertyMetadata(typeof(PropertyGrid)));
		}

		/// <summary>
		/// Initializes a new instance of <see cref="PropertyGrid"/> with a name column and a value column
		/// whose templates the grid's <see cref="PropertyEditors"/> and the built-in editors choose.
		/// </summary>
		public PropertyGrid() {
			this.Columns = new TreeListViewColumnCollection();
			this.Columns.Add(new TreeListViewColumn() { Header = "Name", CellContentType = CellContentType.PresenterContentOnly, CellTemplateSelector = new NameTemplateSelector(this) });
			this.Columns.Add(new TreeListViewColumn() { Header = "Value", CellContentType = CellContentType.PresenterContentOnly, CellTemplateSelector = new ValueTemplateSelector(this) });
			this.ItemTemplate = new HierarchicalDataTemplate() { ItemsSource = new Binding("Accessors") };
		}

		/// <summary>
		/// Gets or sets the factory that lists the properties of the selected object.
		/// </summary>
		/// <value>The default is a <see cref="TypeDescriptorFactory"/>.</value>
		public IDataFactory DataFactory {
			get { return this.dataFactory; }
			set {
				this.dataFactory = value;
				this.RefreshAccessors();
			}
		}

		/// <summary>
		/// Gets or sets whether the properties are grouped by category.
		/// </summary>
		/// <value>The default is <c>true</c>.</value>
		public bool IsCategorized {
			get { return this.isCategorized; }
			set {
				this.isCategorized = value;
				this.RefreshAccessors();
			}
		}

		/// <summary>
		/// Gets the editors that choose the templates of properties, before the built-in editors.
		/// </summary>
		public PropertyEditorCollection PropertyEditors {
			get { return this.propertyEditors; }
		}

		/// <summary>
		/// Gets or sets the object whose properties the grid shows.
		/// </summary>
		public object SelectedObject {
			get { return this.GetValue(PropertyGrid.SelectedObjectProperty); }
			set { this.SetValue(PropertyGrid.SelectedObjectProperty, value); }
		}

		/// <summary>
		/// Lists the browsable properties of the selected object through the <see cref="DataFactory"/>,
		/// releasing the accessors listed before.
		/// </summary>
		private void RefreshAccessors() {
			IList<IDataAccessor> accessors = null;
			object selectedObject = this.SelectedObject;
			if ((selectedObject != null) && (this.dataFactory != null)) {
				DataFactoryOptions options = new DataFactoryOptions();
				options.BrowsableAttributes = new Attribute[] { BrowsableAttribute.Yes };
				options.IsCategorized = this.isCategorized;
				options.MiscCategoryTitle = "Misc";
				accessors = this.dataFactory.GetDataAccessors(new object[] { selectedObject }, options);
			}
			IEnumerable<IDataAccessor> oldAccessors = this.ItemsSource as IEnumerable<IDataAccessor>;
			this.ItemsSource = accessors;
			if (oldAccessors != null)
				Release(oldAccessors);
		}

		private static void Release(IEnumerable<IDataAccessor> accessors) {
			foreach (IDataAccessor accessor in accessors) {
				ICategoryDataAccessor category = accessor as ICategoryDataAccessor;
				if (category != null)
					Release(category.Accessors);
				IDisposable disposable = accessor as IDisposable;
				if (disposable != null)
					disposable.Dispose();
			}
		}
	}
}
