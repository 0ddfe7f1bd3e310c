using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {

	/// <summary>
	/// Provides the base class of the row presenters of a <see cref="TreeListView"/>: a grid with one
	/// column for each <see cref="TreeListViewColumn"/>, whose width follows the column's width.
	/// </summary>
	[DesignTimeVisible(false)]
	public abstract class TreeListViewRowPresenterBase : Grid {

		private IEnumerable itemsSource;
		private TreeListViewColumnCollection observedColumns;

		/// <summary>
		/// Gets the columns, inherited from the <see cref="TreeListView"/>.
		/// </summary>
		public TreeListViewColumnCollection Columns {
			get { return TreeListView.GetColumns(this); }
		}

		/// <summary>
		/// Gets or sets the elements laid out in the columns; each sets its column with <see cref="Grid.SetColumn"/>.
		/// </summary>
		public IEnumerable ItemsSource {
			get { return this.itemsSource; }
			set {
				this.itemsSource = value;
				this.Children.Clear();
				this.ColumnDefinitions.Clear();
				if (value == null)
					return;
				if (this.Columns != null) {
					foreach (TreeListViewColumn column in this.Columns) {
						ColumnDefinition definition = new ColumnDefinition();
						if (column != null)
							BindingOperations.SetBinding(definition, ColumnDefinition.WidthProperty, new Binding("Width") { Source = column, Mode = BindingMode.TwoWay });
						this.ColumnDefinitions.Add(definition);
					}
				}
				foreach (UIElement element in value)
					this.Children.Add(element);
			}
		}

		/// <summary>
		/// Updates the items used to generate the presenter's visual layout.
		/// </summary>
		protected abstract void UpdateItems();

		/// <summary>
		/// Rebuilds the items when the columns or the row content change.
		/// </summary>
		/// <param name="e">Event data for the event.</param>
		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e) {
			base.OnPropertyChanged(e);
			if (e.Property == TreeListView.ColumnsProperty) {
				if (this.observedColumns != null)
					this.observedColumns.CollectionChanged -= this.OnColumnsChanged;
				this.observedColumns = e.NewValue as TreeListViewColumnCollection;
				if (this.observedColumns != null)
					this.observedColumns.CollectionChanged += this.OnColumnsChanged;
				this.UpdateItems();
			}
			else if (e.Property == ContentControl.ContentProperty)
				this.UpdateItems();
		}

		private void OnColumnsChanged(object sender, NotifyCollectionChangedEventArgs e) {
			this.UpdateItems();
		}
	}
}
