#if !IMPL_Wpf_UIPropertyGrid
#define CODE_ANALYSIS
#region Using Directives
using QuaneniaSoftware.Windows.Controls;
using QuaneniaSoftware.Windows.Controls.PropertyGrid;
using QuaneniaSoftware.Windows.Media;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
#endregion

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid
{
	/// <summary>
	/// Represents a display mode for a cell.
	/// </summary>
	public enum CellContentType {

		/// <summary>
		/// No content is displayed.
		/// </summary>
		None,
		/// <summary>
		/// The content is determined based on what is needed.
		/// </summary>
		Auto,
		/// <summary>
		/// Only a text display member is shown.
		/// </summary>
		DisplayMemberOnly,
		/// <summary>
		/// The editor is shown without the display member.
		/// </summary>
		PresenterContentOnly
	}
}
#endif
