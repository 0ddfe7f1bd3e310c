using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {

	/// <summary>
	/// Represents the header of a <see cref="TreeListViewColumn"/>.
	/// </summary>
	[DesignTimeVisible(false)]
	public class TreeListViewColumnHeader : ContentControl {

		/// <summary>
		/// Identifies the <see cref="IsMouseOverSplitter"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsMouseOverSplitterProperty = DependencyProperty.Register("IsMouseOverSplitter", typeof(bool), typeof(TreeListViewColumnHeader), new FrameworkPropertyMetadata(false));

		static TreeListViewColumnHeader() {
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeListViewColumnHeader), new FrameworkPropertyMetadata(typeof(TreeListViewColumnHeader)));
		}

		/// <summary>
		/// Gets or sets whether the mouse is over one of the splitters of the column.
		/// </summary>
		public bool IsMouseOverSplitter {
			get { return (bool)this.GetValue(TreeListViewColumnHeader.IsMouseOverSplitterProperty); }
			set { this.SetValue(TreeListViewColumnHeader.IsMouseOverSplitterProperty, value); }
		}
	}
}
