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
	/// Represents an indicator of how a complex property item in a property grid can be expanded.
	/// </summary>
	public enum PropertyGridPropertyExpandability {
		/// <summary>
		/// Expandability is determined automatically.
		/// </summary>
		Default,
		/// <summary>
		/// Provides no expandability.
		/// </summary>
		None,
		/// <summary>
		/// Forces simple expandability.
		/// </summary>
		ForceSimple,
		/// <summary>
		/// Forces full expandability.
		/// </summary>
		ForceAlways
	}
}
#endif
