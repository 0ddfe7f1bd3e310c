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
	/// Represents an operation used to combine results from multiple criteria.
	/// </summary>
	public enum DataFilterGroupOperation
	{
		/// <summary>
		/// Indicates all results must match.
		/// </summary>
		And,
		/// <summary>
		/// Indicates at least one result must match.
		/// </summary>
		Or
	}
}
#endif
