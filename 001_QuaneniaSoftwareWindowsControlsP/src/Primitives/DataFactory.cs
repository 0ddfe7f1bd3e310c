using QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
	/// <summary>
	/// Represents a base class for implementing an <see cref="IDataFactory" />.
	/// </summary>
	public abstract class DataFactory : IDataFactory {

		/// <summary>
		/// Represents an entry that contains the <see cref="ICategoryEditorDataAccessor" /> and associated <see cref="CategoryEditor" />.
		/// </summary>
		private class CategoryEditorEntry {

			#region Private Members

			private ICategoryEditorDataAccessor item;
			private CategoryEditor editor;

			#endregion
			#region Constructors

			/// <summary>
			/// Initializes a new instance of the class.
			/// </summary>
			/// <param name="editor">The <see cref="CategoryEditor" />.</param>
			/// <param name="item">The <see cref="ICategoryEditorDataAccessor" />.</param>
			public CategoryEditorEntry(CategoryEditor editor, ICategoryEditorDataAccessor item) {
				this.DataAccessor = item;
				this.Editor = editor;
			}

			#endregion
			#region Public Properties

			/// <summary>
			/// Gets the <see cref="ICategoryEditorDataAccessor" />.
			/// </summary>
			/// <value>The <see cref="ICategoryEditorDataAccessor" />.</value>
			public ICategoryEditorDataAccessor DataAccessor {
				get { return this.item; }
				private set { this.item = value; }
			}

			/// <summary>
			/// Gets the <see cref="CategoryEditor" />.
			/// </summary>
			/// <value>The <see cref="CategoryEditor" />.</value>
			public CategoryEditor Editor {
				get { return this.editor; }
				private set { this.editor = value; }
			}

			#endregion
		}

		/// <summary>
		/// Represents an entry that contains the <see cref="ICategoryDataAccessor" />, all the editors available for the category, and a list of the property data accessors that are available within the custom categories.
		/// </summary>
		private class CategoryEntry {

			#region Private Members

			private List<CategoryEditorEntry> editors;
			private ICategoryDataAccessor item;

			#endregion
			#region Constructors

			/// <summary>
			/// Initializes a new instance of the class.
			/// </summary>
			/// <param name="item">The <see cref="ICategoryDataAccessor" />.</param>
			public CategoryEntry(ICategoryDataAccessor item) {
				this.Item = item;
			}

			#endregion
			#region Public Methods

			/// <summary>
			/// Adds the specified <see cref="IPropertyDataAccessor" /> to the appropriate <see cref="ICategoryDataAccessor" />.
			/// </summary>
			/// <param name="item">An <see cref="IPropertyDataAccessor" />.</param>
			public void Add(IPropertyDataAccessor item) {
				if (this.editors != null) {
					foreach (CategoryEditorEntry entry in this.Editors) {
						if (entry.Editor.ConsumesProperty(item)) {
							entry.DataAccessor.Properties.Add(item);
							return;
						}
					}
				}

				this.Item.Accessors.Add(item);
			}

			#endregion
			#region Public Properties

			/// <summary>
			/// Gets the collection of <see cref="CategoryEditorEntry" /> objects.
			/// </summary>
			/// <value>The collection of <see cref="CategoryEditorEntry" /> objects.</value>
			public List<CategoryEditorEntry> Editors {
				get {
					if (this.editors == null)
						this.editors = new List<CategoryEditorEntry>();

					return this.editors;
				}
			}

			/// <summary>
			/// Gets the <see cref="ICategoryDataAccessor" />.
			/// </summary>
			/// <value>The <see cref="ICategoryDataAccessor" />.</value>
			public ICategoryDataAccessor Item {
				get { return this.item; }
				private set { this.item = value; }
			}

			#endregion
		}

		/// <summary>
		/// Represents an <see cref="IEqualityComparer{T}" /> for <see cref="IPropertyDataAccessor" /> instances.
		/// </summary>
		private class PropertyDataAccessorEqualityComparer : IEqualityComparer<IPropertyDataAccessor> {

			#region IEqualityComparer<IPropertyDataAccessor> Members

			/// <summary>
			/// Determines whether the specified objects are equal.
			/// </summary>
			/// <param name="x">The first object of type T to compare.</param>
			/// <param name="y">The second object of type T to compare.</param>
			/// <returns>true if the specified objects are equal; otherwise, false.</returns>
			public bool Equals(IPropertyDataAccessor x, IPropertyDataAccessor y) {
				if ((x != null) && (y != null))
					return ((x.ValueName == y.ValueName) && (x.ValueType == y.ValueType));

				if ((x == null) && (y == null))
					return true;

				return false;
			}

			/// <summary>
			/// Returns a hash code for the specified object.
			/// </summary>
			/// <param name="obj">The <see cref="Object" /> for which a hash code is to be returned.</param>
			/// <returns>A hash code for the specified object.</returns>
			/// <exception cref="ArgumentNullException">The type of <paramref name="obj" /> is a reference type and <paramref name="obj" /> is null.</exception>
			public int GetHashCode(IPropertyDataAccessor obj) {
				if (obj != null) {
					string name = obj.ValueName;
					Type type = obj.ValueType;
					if ((name != null) && (type != null))
						return ((name.GetHashCode() << 5) + name.GetHashCode() ^ type.GetHashCode());
					if (name != null)
						return name.GetHashCode();
					if (type != null)
						return type.GetHashCode();

					return 0;
				}

				throw new ArgumentNullException("obj");
			}

			#endregion
		}

		#region Private Members

		private static Converter<Freezable, bool> isFrozenConverter;

		#endregion
		#region IDataFactory Members

		/// <summary>
		/// Returns an array of <see cref="IDataAccessor" /> instances for the specified values.
		/// </summary>
		/// <param name="values">An array of values.</param>
		/// <param name="options">The <see cref="DataFactoryOptions" /> that customize the operation.</param>
		/// <returns>An array of <see cref="IPropertyDataAccessor" /> instances.</returns>
		public virtual IList<IDataAccessor> GetDataAccessors(object[] values, DataFactoryOptions options) {
			IList<IPropertyDataAccessor> properties = this.GetProperties(values, options);
			if ((properties == null) || (properties.Count == 0))
				properties = options.Properties;
			else if (options.Properties != null) {
				foreach (IPropertyDataAccessor property in options.Properties)
					properties.Add(property);
			}

			if ((properties == null) || (properties.Count == 0))
				return null;

			List<IDataAccessor> returnValue = new List<IDataAccessor>(properties.Count);
			Dictionary<string, CategoryEntry> customCategoryAccessors = null;

			foreach (IPropertyDataAccessor item in properties) {
				CategoryEntry customCategoryAccessor;

				if (options.IsCategorized) {
					if (customCategoryAccessors == null)
						customCategoryAccessors = new Dictionary<string, CategoryEntry>();

					string category = item.Category ?? "";
					if ("" == category)
						category = options.MiscCategoryTitle;

					if (category == null) {
						returnValue.Add(item);
						continue;
					}

					if (!customCategoryAccessors.TryGetValue(category, out customCategoryAccessor)) {
						// First time seeing this custom category name, create a CategoryDataAccessor
						ICategoryDataAccessor categoryItem = new CategoryDataAccessor(category);
						customCategoryAccessor = new CategoryEntry(categoryItem);

						// Search for any custom category editors and make them the top-level entries
						if (options.CategoryEditors != null) {
							foreach (CategoryEditor editor in options.CategoryEditors) {
								if ((editor.Category == category) || (("" == editor.Category) && (category == options.MiscCategoryTitle))) {
									CategoryEditorDataAccessor customEditorAccessor = CategoryEditorDataAccessor.FromCategoryEditor(editor);
									categoryItem.Accessors.Add(customEditorAccessor);
									customCategoryAccessor.Editors.Add(new CategoryEditorEntry(editor, customEditorAccessor));
								}
							}
						}

						customCategoryAccessors.Add(category, customCategoryAccessor);
					}

					customCategoryAccessor.Add(item);
				}
				else
					returnValue.Add(item);

			}

			if (customCategoryAccessors != null) {
				foreach (CategoryEntry entry in customCategoryAccessors.Values) {
					if (entry.Item.Accessors.Count != 0)
						returnValue.Add(entry.Item);
				}
			}

			return returnValue;
		}

		/// <summary>
		/// Returns merged properties for use with multiple value objects.
		/// </summary>
		/// <param name="values">An array of value objects.</param>
		/// <param name="options">The <see cref="DataFactoryOptions" /> that customize the operation.</param>
		/// <returns>An <see cref="IList{T}" /> of <see cref="IPropertyDataAccessor" /> references or null.</returns>
		/// <remarks>
		/// This method will automatically perform a union between two or more matching properties.  
		/// To customize how properties are merged for a specific property, inherit from <see cref="IPropertyDataAccessor" /> and override the <see cref="IPropertyDataAccessor.IsMergable" /> member.
		/// </remarks>
		public virtual IList<IPropertyDataAccessor> GetProperties(object[] values, DataFactoryOptions options) {
			if ((values != null) && (values.Length != 0)) {

				if (values.Length == 1) {
					if (!IsFrozenObject(values[0]))
						return this.GetProperties(values[0], options);

					return null;
				}

				Dictionary<IPropertyDataAccessor, List<IPropertyDataAccessor>> mergeGroups = new Dictionary<IPropertyDataAccessor, List<IPropertyDataAccessor>>(new PropertyDataAccessorEqualityComparer());
				foreach (object item in values) {
					if (IsFrozenObject(item))
						return null;

					IList<IPropertyDataAccessor> props = this.GetProperties(item, options);
					if ((props == null) || (props.Count == 0))
						continue;

					foreach (IPropertyDataAccessor prop in props) {
						if ((prop != null) && (prop.IsMergable)) {
							List<IPropertyDataAccessor> existing = null;
							if (!mergeGroups.TryGetValue(prop, out existing)) {
								existing = new List<IPropertyDataAccessor>(values.Length);
								mergeGroups.Add(prop, existing);
							}
							existing.Add(prop);
						}
					}
				}

				// Second pass: Perform merging operation using groups
				List<IPropertyDataAccessor> returnValue = new List<IPropertyDataAccessor>(mergeGroups.Count);
				foreach (KeyValuePair<IPropertyDataAccessor, List<IPropertyDataAccessor>> group in mergeGroups) {
					if (group.Value.Count == values.Length)
						returnValue.Add(new MergedPropertyDataAccessor(options.ParentAccessor as IPropertyDataAccessor, group.Value));
				}

				return returnValue;
			}

			return null;
		}

		#endregion
		#region Protected Methods

		/// <summary>
		/// Returns an array of <see cref="IPropertyDataAccessor" /> instances for the specified value.
		/// </summary>
		/// <param name="value">An object.</param>
		/// <param name="options">The <see cref="DataFactoryOptions" /> that customize the operation.</param>
		/// <returns>An <see cref="IList{T}" /> of <see cref="IPropertyDataAccessor" /> instances or null.</returns>
		protected abstract IList<IPropertyDataAccessor> GetProperties(object value, DataFactoryOptions options);

		/// <summary>
		/// Determines whether the specified value is frozen.
		/// </summary>
		/// <param name="value">An object.</param>
		/// <returns>
		/// <c>true</c> if the specified value is frozen; otherwise, <c>false</c>.
		/// </returns>
		protected static bool IsFrozenObject(object value) {
			Freezable freezable = value as Freezable;
			
			if (freezable != null) {
				if (isFrozenConverter == null)
					isFrozenConverter = delegate(Freezable item) { return item.IsFrozen; };
				Converter<Freezable, bool> converter = isFrozenConverter;

				if (freezable.Dispatcher != null) {
					if (!freezable.Dispatcher.CheckAccess())
						return (bool)freezable.Dispatcher.Invoke(DispatcherPriority.Normal, converter, freezable);
				}
				return converter(freezable);
			}

			return false;
		}

		#endregion
	}
}
