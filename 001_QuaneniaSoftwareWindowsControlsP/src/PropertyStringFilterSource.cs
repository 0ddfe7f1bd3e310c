#if !IMPL_Wpf_UIPropertyGrid || !IMPL_Wpf_UIPropertyGridEditors
#define CODE_ANALYSIS
#region Using Directives
using QuaneniaSoftware.Windows.Controls.PropertyGrid;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;
using QuaneniaSoftware.Windows.Media;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
#endregion

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid
{
	/// <summary>
	/// Specifies source data for a string filter operation.
	/// </summary>
	public enum PropertyStringFilterSource
	{
		/// <summary>
		/// Indicates the <see cref="IPropertyDataAccessor.Category"/> property should be used as the source.
		/// </summary>
		Category,
		/// <summary>
		/// Indicates the <see cref="IDataAccessor.DisplayName"/> property should be used as the source.
		/// </summary>
		DisplayName,
		/// <summary>
		/// Indicates the <see cref="IDataAccessor.Description"/> property should be used as the source.
		/// </summary>
		Description,
		/// <summary>
		/// Indicates the <see cref="IPropertyDataAccessor.ValueName"/> property should be used as the source.
		/// </summary>
		ValueName,
		/// <summary>
		/// Indicates the <see cref="IPropertyDataAccessor.ValueType"/> property should be used as the source.
		/// </summary>
		ValueType
	}
}
#endif
