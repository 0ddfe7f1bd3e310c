using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using QuaneniaSoftware.Windows.Controls.PropertyGrid.Automation.Peers;
using QuaneniaSoftware.Windows.Media;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid
{
	/// <summary>
	/// Represents an item within an <see cref="ePropertyGrid"/> <see cref="TreeView"/>.
	/// </summary>
	[DesignTimeVisible(false)]
	public class TreeListViewItem : TreeViewItem {

		private static readonly DependencyPropertyKey DepthPropertyKey;
		/// <summary>
		/// Identifies the <see cref="Depth"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DepthProperty;
		/// <summary>
		/// Identifies the <see cref="IndentationWidth"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IndentationWidthProperty;

		/// <summary>
		/// Initializes the <see cref="TreeListViewItem"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
		static TreeListViewItem() {
			// Register dependency properties
			DepthPropertyKey = DependencyProperty.RegisterReadOnly("Depth", typeof(Int32), typeof(TreeListViewItem), new FrameworkPropertyMetadata(0));
			DepthProperty = TreeListViewItem.DepthPropertyKey.DependencyProperty;
			IndentationWidthProperty = DependencyProperty.Register("IndentationWidth", typeof(Double), typeof(TreeListViewItem), new FrameworkPropertyMetadata(0.0));

			// Override the default styles
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeListViewItem), new FrameworkPropertyMetadata(typeof(TreeListViewItem)));
		}

		/// <summary>
		/// Gets or sets the depth, in number of items, of the tree item within the node hierarchy.
		/// </summary>
		/// <value>The depth, in number of items, of the tree item within the node hierarchy.</value>
		public Int32 Depth {
			get {
				return (Int32)this.GetValue(TreeListViewItem.DepthProperty);
			}
			protected set {
				this.SetValue(TreeListViewItem.DepthPropertyKey, value);
			}
		}

		/// <summary>
		/// Gets or sets the indentation width for each node depth level override.
		/// </summary>
		/// <value>The indentation width for each node depth level override.</value>
		public Double IndentationWidth {
			get {
				return (Double)this.GetValue(TreeListViewItem.IndentationWidthProperty);
			}
			set {
				this.SetValue(TreeListViewItem.IndentationWidthProperty, value);
			}
		}

		/// <summary>
		/// Creates or identifies the element that is used to display the given item.
		/// </summary>
		/// <returns>
		/// The element that is used to display the given item.
		/// </returns>
		protected override DependencyObject GetContainerForItemOverride() {
			return new TreeListViewItem();
		}

		/// <summary>
		/// Determines if the specified item is (or is eligible to be) its own container.
		/// </summary>
		/// <param name="item">The item to check.</param>
		/// <returns>
		/// true if the item is (or is eligible to be) its own item container; otherwise, false.
		/// </returns>
		protected override bool IsItemItsOwnContainerOverride(Object item) {
			return item is TreeListViewItem;
		}

		/// <summary>
		/// Returns class-specific <see cref="AutomationPeer"/> subclass to associate with the <see cref="TreeListViewItem"/>.
		/// </summary>
		/// <returns>
		/// The class-specific subclass of <see cref="AutomationPeer"/>.
		/// </returns>
		protected override AutomationPeer OnCreateAutomationPeer() {
			return new TreeListViewItemAutomationPeer(this);
		}

		/// <summary>
		/// Invoked when the parent of this element in the visual tree is changed.
		/// Overrides <see cref="UIElement.OnVisualParentChanged"/>.
		/// </summary>
		/// <param name="oldParent">
		/// The old parent element. May be null to indicate that the element did not have a visual parent previously.
		/// </param>
		protected override void OnVisualParentChanged(DependencyObject oldParent) {
			this.UpdateDepth();

			base.OnVisualParentChanged(oldParent);
		}

		/// <summary>
		/// Updates the <see cref="Depth"/> property.
		/// </summary>
		protected virtual void UpdateDepth() {
			var parentItem = VisualTreeHelperExtended.GetAncestor(this, typeof(TreeListViewItem)) as TreeListViewItem;
			this.Depth = ((parentItem == null) ? 0 : parentItem.Depth + 1);
		}
	}
}
