using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {

	/// <summary>
	/// Represents a cell of a <see cref="TreeListView"/> row.
	/// </summary>
	[DesignTimeVisible(false)]
	public class TreeListViewCell : ContentControl {

		/// <summary>
		/// Identifies the <see cref="IsExpanderVisible"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsExpanderVisibleProperty = DependencyProperty.Register("IsExpanderVisible", typeof(bool), typeof(TreeListViewCell), new FrameworkPropertyMetadata(false));

		static TreeListViewCell() {
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeListViewCell), new FrameworkPropertyMetadata(typeof(TreeListViewCell)));
		}

		/// <summary>
		/// Gets or sets whether the cell shows the expander of its row (the cell of the first column does).
		/// </summary>
		public bool IsExpanderVisible {
			get { return (bool)this.GetValue(TreeListViewCell.IsExpanderVisibleProperty); }
			set { this.SetValue(TreeListViewCell.IsExpanderVisibleProperty, value); }
		}
	}
}
