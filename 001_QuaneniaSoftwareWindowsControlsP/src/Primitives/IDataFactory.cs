using System.Collections.Generic;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>
	/// Represents a factory that creates <see cref="IDataAccessor"/> instances.
	/// </summary>
	public interface IDataFactory
	{
		/// <summary>
		/// Gets the data accessors for the specified values.
		/// </summary>
		/// <param name="values">The values for which to get the data accessors.</param>
		/// <param name="options">The options to use.</param>
		/// <returns>A list of <see cref="IDataAccessor"/> instances.</returns>
		IList<IDataAccessor> GetDataAccessors(object[] values, DataFactoryOptions options);
	}
}
