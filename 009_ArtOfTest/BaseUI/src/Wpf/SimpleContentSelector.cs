using System.Windows;
using System.Windows.Controls;

namespace Telerik.TestingFramework.Wpf
{
	/// <summary>
	/// A panel that shows one of its children at a time: the SelectedItem. The others are collapsed.
	/// With no SelectedItem, the first child is shown.
	/// </summary>
	public class SimpleContentSelector : Grid
	{
		public static readonly DependencyProperty SelectedItemProperty =
			DependencyProperty.Register("SelectedItem", typeof(object), typeof(SimpleContentSelector),
				new FrameworkPropertyMetadata(null, (d, e) => ((SimpleContentSelector)d).UpdateVisibility()));

		public object SelectedItem
		{
			get { return GetValue(SelectedItemProperty); }
			set { SetValue(SelectedItemProperty, value); }
		}

		protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
		{
			base.OnVisualChildrenChanged(visualAdded, visualRemoved);
			UpdateVisibility();
		}

		private void UpdateVisibility()
		{
			object selected = SelectedItem;
			if (selected == null && Children.Count > 0)
			{
				selected = Children[0];
			}
			foreach (UIElement child in Children)
			{
				child.Visibility = child == selected ? Visibility.Visible : Visibility.Collapsed;
			}
		}
	}
}
