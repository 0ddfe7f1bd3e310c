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
	/// Specifies the boolean operation to use with a filter.
	/// </summary>
	public enum BooleanFilterOperation
	{
		/// <summary>
		/// Indicates the source value must be the same as the target value.
		/// </summary>
		Equals,
		/// <summary>
		/// Indicates the source value must be different than the target value.
		/// </summary>
		NotEquals,
		/// <summary>
		/// Indicates the result of the source value is AND'd with the target.
		/// </summary>
		And,
		/// <summary>
		/// Indicates the result of the source value is OR'd with the target.
		/// </summary>
		Or,
		/// <summary>
		/// Indicates the result of the source value is XOR'd with the target.
		/// </summary>
		Xor
	}
}
#endif
