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
	/// Provides functionality to retrieve information about a UI element, its contents, and related accessors.
	/// </summary>
	public interface IDataAccessor
	{
		/// <summary>
		/// Gets the description for the data accessed.
		/// </summary>
		string Description { get; }

		/// <summary>
		/// Gets the display name for the data accessed.
		/// </summary>
		string DisplayName { get; }

		/// <summary>
		/// Gets an indication of how the item should be sorted.
		/// </summary>
		PropertyGridSortImportance SortImportance { get; }
	}
}
