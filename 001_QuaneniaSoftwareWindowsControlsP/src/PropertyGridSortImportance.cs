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
	/// Represents an indicator of how a property grid item should be sorted.
	/// </summary>
	public enum PropertyGridSortImportance {
		/// <summary>
		/// Indicates the item should be before its category.
		/// </summary>
		BeforeCategory,
		/// <summary>
		/// Indicates the item's category.
		/// </summary>
		Category,
		/// <summary>
		/// Indicates the item should be after its category.
		/// </summary>
		AfterCategory,
		/// <summary>
		/// Indicates the item should be before its category editor.
		/// </summary>
		BeforeCategoryEditor,
		/// <summary>
		/// Indicates the item is a category editor.
		/// </summary>
		CategoryEditor,
		/// <summary>
		/// Indicates the item should be after its category editor.
		/// </summary>
		AfterCategoryEditor,
		/// <summary>
		/// Indicates the item should be before the properties.
		/// </summary>
		BeforeProperties,
		/// <summary>
		/// Indicates the item is a property.
		/// </summary>
		Properties,
		/// <summary>
		/// Indicates the item should be after the properties.
		/// </summary>
		AfterProperties
	}
}
#endif
