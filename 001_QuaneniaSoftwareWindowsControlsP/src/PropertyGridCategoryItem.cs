using System.Collections;
using System.Windows;
using System.Windows.Markup;
using System.ComponentModel;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid {
	/// <summary>
	/// Represents a category of properties in a <see cref="PropertyGrid"/>.
	/// </summary>
	[ContentProperty("Accessors")]
	public class PropertyGridCategoryItem : PropertyGridItem, ICategoryDataAccessor {

		// Fields
		private DataAccessorCollection	accessors;

		/// <summary>
		/// Initializes the static portion of the <see cref="PropertyGridCategoryItem"/> class.
		/// </summary>
		static PropertyGridCategoryItem() {
            SortImportanceProperty.OverrideMetadata(typeof(PropertyGridCategoryItem), new FrameworkPropertyMetadata(PropertyGridSortImportance.Category));
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyGridCategoryItem"/> class.
		/// </summary>
		public PropertyGridCategoryItem() {
			this.accessors = new DataAccessorCollection(this);
		}

		/// <summary>
		/// Gets the collection of categorized data accessors in this category.
		/// </summary>
		/// <value>A <see cref="DataAccessorCollection"/> containing child data accessors.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DataAccessorCollection Accessors {
			get { return this.accessors; }
		}

		/// <summary>
		/// Returns an enumerator to the logical children.
		/// </summary>
		protected override IEnumerator LogicalChildren {
			get { return QuaneniaSoftware.Windows.LogicalTreeHelperExtended.Merge(base.LogicalChildren, Accessors); }
		}

	}
}
