using QuaneniaSoftware.Windows.Controls.PropertyGrid;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Editors;
using QuaneniaSoftware.Windows.Media;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>
	/// Represents the type of data accessor.
	/// </summary>
	public enum DataAccessorType {
		/// <summary>
		/// Neither a category nor a property.
		/// </summary>
		None,
		/// <summary>
		/// A category.
		/// </summary>
		Category,
		/// <summary>
		/// A category editor.
		/// </summary>
		CategoryEditor,
		/// <summary>
		/// A property.
		/// </summary>
		Property
	}
}
