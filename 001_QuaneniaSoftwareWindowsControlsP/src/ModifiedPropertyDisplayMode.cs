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
	/// Represents a display mode for properties that have been modified.
	/// </summary>
	public enum ModifiedPropertyDisplayMode {

		/// <summary>
		/// No visual notification that a property has been modified.
		/// </summary>
		None,
		/// <summary>
		/// Value text is shown in bold text.
		/// </summary>
		BoldValue,
		/// <summary>
		/// Name text is shown in bold text.
		/// </summary>
		BoldName,
		/// <summary>
		/// Value text is shown in italic text.
		/// </summary>
		ItalicValue,
		/// <summary>
		/// Name text is shown in italic text.
		/// </summary>
		ItalicName
	}
}
#endif
