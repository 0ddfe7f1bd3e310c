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
	/// Specifies a string filter operation.
	/// </summary>
	public enum StringFilterOperation
	{
		/// <summary>
		/// Indicates the source value must equal specific string.
		/// </summary>
		Equals,
		/// <summary>
		/// Indicates the source value must not equal specific string.
		/// </summary>
		NotEquals,
		/// <summary>
		/// Indicates the source value must contain specific string.
		/// </summary>
		Contains,
		/// <summary>
		/// Indicates the source value must not contain specific string.
		/// </summary>
		NotContains,
		/// <summary>
		/// Indicates the source value must start with specific string.
		/// </summary>
		StartsWith,
		/// <summary>
		/// Indicates the source value must not start with specific string.
		/// </summary>
		NotStartsWith,
		/// <summary>
		/// Indicates the source value must end with specific string.
		/// </summary>
		EndsWith,
		/// <summary>
		/// Indicates the source value must not end with specific string.
		/// </summary>
		NotEndsWith,
		/// <summary>
		/// Indicates the source value must match a regular expression.
		/// </summary>
		RegexMatch,
		/// <summary>
		/// Indicates the source value must not match a regular expression.
		/// </summary>
		NotRegexMatch
	}
}
#endif
