#if !IMPL_Wpf_UIPropertyGrid || !IMPL_Wpf_UIPropertyGridEditors
#define CODE_ANALYSIS
#region Using Directives
using QuaneniaSoftware.Windows.Controls.PropertyGrid;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives;
using QuaneniaSoftware.Windows.Media;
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
	/// Specifies source data for a boolean filter operation.
	/// </summary>
	public enum PropertyBooleanFilterSource
	{
		/// <summary>
		/// Indicates the <see cref="IPropertyDataAccessor.CanReset"/> property should be used as the source.
		/// </summary>
		CanReset,
		/// <summary>
		/// Indicates the <see cref="IPropertyDataAccessor.IsLimitedToStandardValues"/> property should be used as the source.
		/// </summary>
		IsLimitedToStandardValues,
		/// <summary>
		/// Indicates the <see cref="IPropertyDataAccessor.IsMergable"/> property should be used as the source.
		/// </summary>
		IsMergable,
		/// <summary>
		/// Indicates the <see cref="IPropertyDataAccessor.IsModified"/> property should be used as the source.
		/// </summary>
		IsModified,
		/// <summary>
		/// Indicates the <see cref="IPropertyDataAccessor.IsReadOnly"/> property should be used as the source.
		/// </summary>
		IsReadOnly
	}
}
#endif
