namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>
	/// Represents an observable collection of <see cref="IDataAccessor"/> instances that have a single-parent logical relationship.
	/// </summary>
	public class DataAccessorCollection : LogicalChildrenCollection<IDataAccessor>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DataAccessorCollection"/> class.
		/// </summary>
		public DataAccessorCollection()
			: base(null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DataAccessorCollection"/> class.
		/// </summary>
		/// <param name="parent">The <see cref="ILogicalParent"/> parent of the collection.</param>
		public DataAccessorCollection(ILogicalParent parent)
			: base(parent)
		{
		}

		/// <summary>
		/// Gets the <see cref="IDataAccessor"/> with the specified name in the collection.
		/// </summary>
		/// <value>The <see cref="IDataAccessor"/> with the specified name in the collection or <c>null</c>.</value>
		/// <param name="name">The name of the accessor to retrieve.</param>
		public IDataAccessor this[string name]
		{
			get
			{
				foreach (IDataAccessor temp in this)
					if (temp != null)
						if (temp.DisplayName == name)
							return temp;
				return null;
			}
		}
	}
}
