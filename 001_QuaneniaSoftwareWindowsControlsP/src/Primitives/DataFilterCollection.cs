using QuaneniaSoftware.Windows;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
	/// <summary>
	/// Represents a collection of <see cref="IDataFilter">IDataFilters</see>.
	/// </summary>
	public class DataFilterCollection : LogicalChildrenCollection<IDataFilter> {

		/// <summary>
		/// Initializes a new instance of the <see cref="DataFilterCollection" /> class.
		/// </summary>
		public DataFilterCollection() : base((ILogicalParent)null) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="DataFilterCollection" /> class.
		/// </summary>
		public DataFilterCollection(ILogicalParent parent) : base(parent) { }

	}

}
