using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Telerik.TestingFramework.Wpf
{
	/// <summary>
	/// Holds a set of SelectorHubItems of which one at a time is selected (SelectedItem), and tells
	/// when the selection changes. It draws nothing: views bind to its items' IsSelected.
	/// </summary>
	[ContentProperty("Items")]
	public class SelectorHub : FrameworkElement
	{
		private readonly Collection<SelectorHubItem> _items = new Collection<SelectorHubItem>();

		public static readonly DependencyProperty SelectedItemProperty =
			DependencyProperty.Register("SelectedItem", typeof(SelectorHubItem), typeof(SelectorHub),
				new FrameworkPropertyMetadata(null, OnSelectedItemChanged, CoerceSelectedItem));

		public Collection<SelectorHubItem> Items
		{
			get { return _items; }
		}

		public SelectorHubItem SelectedItem
		{
			get { return (SelectorHubItem)GetValue(SelectedItemProperty); }
			set { SetValue(SelectedItemProperty, value); }
		}

		public event EventHandler SelectionChanged;

		private static object CoerceSelectedItem(DependencyObject d, object value)
		{
			// A disabled item keeps the current selection.
			var item = value as SelectorHubItem;
			if (item != null && !item.IsEnabled)
			{
				return d.GetValue(SelectedItemProperty);
			}
			return value;
		}

		private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var hub = (SelectorHub)d;
			var oldItem = e.OldValue as SelectorHubItem;
			var newItem = e.NewValue as SelectorHubItem;
			if (oldItem != null)
			{
				oldItem.IsSelected = false;
			}
			if (newItem != null)
			{
				newItem.IsSelected = true;
			}
			var handler = hub.SelectionChanged;
			if (handler != null)
			{
				handler(hub, EventArgs.Empty);
			}
		}
	}
}
