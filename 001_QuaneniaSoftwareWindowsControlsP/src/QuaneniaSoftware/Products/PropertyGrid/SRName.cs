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

namespace QuaneniaSoftware.Products.PropertyGrid
{
  /// <summary>
	/// Identifies the names of standard resource strings available for use.
	/// </summary>
	public enum SRName {

		UIPropertyGridContextMenuResetPropertyValueText,
		UIPropertyGridContextMenuToggleSummaryVisibilityText,
		UIPropertyGridSummaryNoDescriptionText,
		UIPropertyGridSummaryNoDisplayNameText
	}
}
#endif
