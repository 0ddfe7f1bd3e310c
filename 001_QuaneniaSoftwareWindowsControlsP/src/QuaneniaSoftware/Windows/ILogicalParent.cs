namespace QuaneniaSoftware.Windows {

	/// <summary>
	/// Provides the members through which a <see cref="LogicalChildrenCollection{T}"/> adds its items
	/// to, and removes them from, the logical tree of the element that owns it.
	/// </summary>
	public interface ILogicalParent {

		/// <summary>
		/// Adds the specified object as a logical child.
		/// </summary>
		/// <param name="child">The child object.</param>
		void AddLogicalChild(object child);

		/// <summary>
		/// Removes the specified object as a logical child.
		/// </summary>
		/// <param name="child">The child object.</param>
		void RemoveLogicalChild(object child);
	}
}
