#if !IMPL_Wpf_UIPropertyGrid || !IMPL_Wpf_UIPropertyGridEditors
#define CODE_ANALYSIS
#region Using Directives
using QuaneniaSoftware.Windows.Controls.PropertyGrid;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;
using QuaneniaSoftware.Windows.Media;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
#endregion

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>
	/// Represents a filter.
	/// </summary>
	public interface IDataFilter
	{
		/// <summary>
		/// Gets a value indicating whether the filter is enabled.
		/// </summary>
		bool IsEnabled { get; }

		/// <summary>
		/// Returns whether a specific <see cref="IDataAccessor"/> is allowed according to the filter.
		/// </summary>
		/// <param name="dataAccessor">The <see cref="IDataAccessor"/> to filter.</param>
		/// <returns>
		/// <c>true</c> if the specified <see cref="IDataAccessor"/> is allowed; otherwise, <c>false</c>.
		/// </returns>
		bool Filter(IDataAccessor dataAccessor);

		/// <summary>
		/// Occurs when the filter changes.
		/// </summary>
		event EventHandler<RoutedEventArgs> FilterChanged;
	}
}
#endif
