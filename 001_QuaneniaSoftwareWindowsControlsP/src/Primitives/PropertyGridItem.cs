using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	/// <summary>
	/// Represents a node in the grid hierarchy.
	/// </summary>
	[DesignTimeVisible(false)]
	public abstract class PropertyGridItem : FrameworkElement, IDataAccessor, QuaneniaSoftware.Windows.ILogicalParent, INotifyPropertyChanged
	{
		void ILogicalParent.AddLogicalChild(object child) { this.AddLogicalChild(child); }
		void ILogicalParent.RemoveLogicalChild(object child) { this.RemoveLogicalChild(child); }

		/// <summary>
		/// Identifies the <see cref="Description"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("Description", typeof(string), typeof(PropertyGridItem), new FrameworkPropertyMetadata(null));
		
		/// <summary>
		/// Identifies the <see cref="DisplayName"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DisplayNameProperty = DependencyProperty.Register("DisplayName", typeof(string), typeof(PropertyGridItem), new FrameworkPropertyMetadata(null));
		
		/// <summary>
		/// Identifies the <see cref="SortImportance"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SortImportanceProperty = DependencyProperty.Register("SortImportance", typeof(PropertyGridSortImportance), typeof(PropertyGridItem), new FrameworkPropertyMetadata(PropertyGridSortImportance.Properties));
		
		private PropertyChangedEventHandler propertyChanged;
		
		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { propertyChanged += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { propertyChanged -= value; }
		}
		
		/// <summary>
		/// Gets or sets the localized description of the object stored in this item.
		/// </summary>
		public string Description {
			get { return (string)GetValue(DescriptionProperty); }
			set { SetValue(DescriptionProperty, value); }
		}

		/// <summary>
		/// Gets or sets the localized name of the object stored in this item.
		/// </summary>
		public string DisplayName {
			get { return (string)GetValue(DisplayNameProperty); }
			set { SetValue(DisplayNameProperty, value); }
		}

		/// <summary>
		/// Raises the <see cref="PropertyChanged"/> event.
		/// </summary>
		/// <param name="propertyName">The name of the property that has changed.</param>
		protected void OnPropertyChanged(string propertyName) {
			OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Raises the <see cref="PropertyChanged"/> event.
		/// </summary>
		/// <param name="e">A <see cref="PropertyChangedEventArgs"/> that contains event data.</param>
		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e) {
			PropertyChangedEventHandler handler = this.propertyChanged;
			if (handler != null) handler(this, e);
		}
		
		/// <summary>
		/// Gets or sets the sort importance.
		/// </summary>
		public PropertyGridSortImportance SortImportance {
			get { return (PropertyGridSortImportance)GetValue(SortImportanceProperty); }
			set { SetValue(SortImportanceProperty, value); }
		}

	}
}
