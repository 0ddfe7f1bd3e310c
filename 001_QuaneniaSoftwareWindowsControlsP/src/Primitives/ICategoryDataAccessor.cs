using QuaneniaSoftware.Windows.Controls.PropertyGrid;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors;
using QuaneniaSoftware.Windows.Media;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>
	/// Represents a grouping of related <see cref="IPropertyDataAccessor"/> instances.
	/// </summary>
	public interface ICategoryDataAccessor : IDataAccessor
	{
		/// <summary>
		/// Gets the collection of child <see cref="IDataAccessor"/> instances.
		/// </summary>
		DataAccessorCollection Accessors { get; }
	}
}
