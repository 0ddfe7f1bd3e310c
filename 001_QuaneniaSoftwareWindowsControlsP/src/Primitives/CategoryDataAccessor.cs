namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
	/// <summary>
	/// Represents a special data accessor that is used to aid in categorized grids.
	/// </summary>
	public class CategoryDataAccessor : DataAccessorBase, ICategoryDataAccessor {
		private DataAccessorCollection accessors;
		private string displayName;

		/// <summary>
		/// Initializes a new instance of the <see cref="CategoryDataAccessor"/> class.
		/// </summary>
		/// <param name="displayName">The display name.</param>
		public CategoryDataAccessor(string displayName) {
			this.displayName = displayName;
		}

		/// <summary>
		/// Gets the collection of <see cref="IDataAccessor"/> objects in the category.
		/// </summary>
		/// <value>The collection of <see cref="IDataAccessor"/> objects in the category.</value>
		public DataAccessorCollection Accessors {
			get {
				if (this.accessors == null) this.accessors = new DataAccessorCollection();
				return this.accessors;
			}
		}

		/// <summary>
		/// Gets the display name for the accessor.
		/// </summary>
		/// <value>
		/// The display name for the accessor.
		/// </value>
		/// <remarks>
		/// The default value is an empty string.
		/// </remarks>
		public override string DisplayName {
			get { return this.displayName; }
		}

		/// <summary>
		/// Gets the description of the accessor.
		/// </summary>
		/// <value>
		/// The description of the accessor.
		/// </value>
		/// <remarks>
		/// The default value is an empty string.
		/// </remarks>
		public override string Description {
			get { return string.Empty; }
		}
		
		/// <summary>
		/// Gets the sort importance of the accessor relative to others being sorted.
		/// </summary>
		/// <value>
		/// The sort importance of the accessor relative to others being sorted.
		/// </value>
		/// <remarks>
		/// The default value is <see cref="PropertyGridSortImportance.Category"/>.
		/// </remarks>
		public override PropertyGridSortImportance SortImportance {
			get { return PropertyGridSortImportance.Category; }
		}
	}
}
