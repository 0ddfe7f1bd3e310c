using System.Windows;

namespace Telerik.TestingFramework.Wpf
{
	/// <summary>
	/// One choice of a SelectorHub. The hub sets IsSelected when the item becomes, or stops being,
	/// its SelectedItem; a disabled item can't be selected.
	/// </summary>
	public class SelectorHubItem : DependencyObject
	{
		public static readonly DependencyProperty IsSelectedProperty =
			DependencyProperty.Register("IsSelected", typeof(bool), typeof(SelectorHubItem), new PropertyMetadata(false));

		public static readonly DependencyProperty IsEnabledProperty =
			DependencyProperty.Register("IsEnabled", typeof(bool), typeof(SelectorHubItem), new PropertyMetadata(true));

		public bool IsSelected
		{
			get { return (bool)GetValue(IsSelectedProperty); }
			internal set { SetValue(IsSelectedProperty, value); }
		}

		public bool IsEnabled
		{
			get { return (bool)GetValue(IsEnabledProperty); }
			set { SetValue(IsEnabledProperty, value); }
		}
	}
}
