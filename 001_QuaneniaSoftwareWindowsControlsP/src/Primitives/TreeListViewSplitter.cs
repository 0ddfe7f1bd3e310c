using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Automation.Peers;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {

	/// <summary>
	/// Represents the splitter that resizes a column of a <see cref="TreeListView"/>.
	/// </summary>
	[DesignTimeVisible(false)]
	public class TreeListViewSplitter : GridSplitter {

		/// <summary>
		/// Identifies the <see cref="IsInHeader"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsInHeaderProperty = DependencyProperty.Register("IsInHeader", typeof(bool), typeof(TreeListViewSplitter), new FrameworkPropertyMetadata(false));

		static TreeListViewSplitter() {
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeListViewSplitter), new FrameworkPropertyMetadata(typeof(TreeListViewSplitter)));
		}

		/// <summary>
		/// Gets or sets whether the splitter is in the header row.
		/// </summary>
		public bool IsInHeader {
			get { return (bool)this.GetValue(TreeListViewSplitter.IsInHeaderProperty); }
			set { this.SetValue(TreeListViewSplitter.IsInHeaderProperty, value); }
		}

		/// <summary>
		/// Moves the splitter to the specified distance from the left edge of the column it resizes
		/// (the splitter's column, or the previous one for <see cref="GridResizeBehavior.PreviousAndCurrent"/>).
		/// </summary>
		/// <param name="distance">The new width of that column; negative values count as 0.</param>
		public void SetSplitterDistance(double distance) {
			Grid grid = this.Parent as Grid;
			if (grid == null)
				return;
			int index = Grid.GetColumn(this) - ((this.ResizeBehavior == GridResizeBehavior.PreviousAndCurrent) ? 1 : 0);
			if ((index < 0) || (index >= grid.ColumnDefinitions.Count))
				return;
			grid.ColumnDefinitions[index].Width = new GridLength(Math.Max(0.0, distance));
		}

		/// <summary>
		/// Returns class-specific <see cref="AutomationPeer"/> subclass to associate with the <see cref="TreeListViewSplitter"/>.
		/// </summary>
		protected override AutomationPeer OnCreateAutomationPeer() {
			return new TreeListViewSplitterAutomationPeer(this);
		}
	}
}
