using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives {
	/// <summary>
	/// Represents a hierarchical list view row presenter.
	/// </summary>
	/// <remarks>This component is normally added to a style's visual tree.</remarks>
	[DesignTimeVisible(false)]
	public class TreeListViewRowPresenter : TreeListViewRowPresenterBase {
		
		/// <summary>
		/// Identifies the Content dependency property.
		/// </summary>
		public static readonly DependencyProperty ContentProperty = ContentControl.ContentProperty.AddOwner(typeof(TreeListViewRowPresenter));

		/// <summary>
		/// Initializes the <see cref="TreeListViewRowPresenter"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
		static TreeListViewRowPresenter() {
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeListViewRowPresenter), new FrameworkPropertyMetadata(typeof(TreeListViewRowPresenter)));
		}

		/// <summary>
		/// Gets or sets the the contents of the header.
		/// </summary>
		/// <value>An object that contains the header content. The default value is null.</value>
		public object Content {
			get { return this.GetValue(TreeListViewRowPresenter.ContentProperty); }
			set { this.SetValue(TreeListViewRowPresenter.ContentProperty, value); }
		}

		/// <summary>
		/// Creates a cell for the specified column.
		/// </summary>
		/// <param name="column">A <see cref="TreeListViewColumn"/>.</param>
		/// <returns>A <see cref="TreeListViewCell"/>.</returns>
		protected virtual UIElement CreateCell(TreeListViewColumn column) {
			if (column == null) return null;

			// Create the cell
			TreeListViewCell cell = new TreeListViewCell();

			if ((column.DisplayMemberBinding != null) && ((column.CellContentType == CellContentType.DisplayMemberOnly) || (column.CellContentType == CellContentType.Auto))) {
				// Just display the text as a TextBlock
				TextBlock textBlock = new TextBlock();
				textBlock.DataContext = this.Content;
				textBlock.SetBinding(TextBlock.TextProperty, column.DisplayMemberBinding);
				cell.Content = textBlock;
			}
			else if ((this.Content != null) && ((column.CellContentType == CellContentType.PresenterContentOnly) || (column.CellContentType == CellContentType.Auto))) {
				// Set the content to the entire object
				cell.Content = this.Content;

				// Apply the template to the content of the cell
				if (column.CellTemplate != null) cell.ContentTemplate = column.CellTemplate;
				if (column.CellTemplateSelector != null) cell.ContentTemplateSelector = column.CellTemplateSelector;
			}

			// Set the column's expander appearance
			if (column.Index == 0) cell.IsExpanderVisible = true;

			// Bind the style
			Binding binding = new Binding("CellStyle");
			binding.Source = column;
			cell.SetBinding(TreeListViewCell.StyleProperty, binding);

			return cell;
		}

		/// <summary>
		/// Updates the items used to generate the presenter's visual layout.
		/// </summary>
		protected override void UpdateItems() {
			// Clear the items
			this.ItemsSource = null;

			// Loop through the columns
			bool lastColumnWasSplitter = false;
			Binding splitterBinding = new Binding();
			splitterBinding.Path = new PropertyPath(TreeListView.SplitterStyleProperty);
			splitterBinding.Source = this;
			List<UIElement> cells = new List<UIElement>();
			if (this.Columns != null) {
				foreach (TreeListViewColumn column in this.Columns) {
					if (column != null) {
						UIElement cell = this.CreateCell(column);
						if (cell != null) {
							Grid.SetColumn(cell, column.Index);
							cells.Add(cell);
						}

						if (lastColumnWasSplitter) {
							TreeListViewSplitter splitter = new TreeListViewSplitter();
							splitter.ResizeBehavior = GridResizeBehavior.PreviousAndCurrent;
							Grid.SetColumn(splitter, column.Index);
							splitter.SetBinding(TreeListViewSplitter.StyleProperty, splitterBinding);
							cells.Add(splitter);
						}
						lastColumnWasSplitter = false;

						if (column.IsResizable) {
							TreeListViewSplitter splitter = new TreeListViewSplitter();
							splitter.ResizeBehavior = GridResizeBehavior.CurrentAndNext;
							Grid.SetColumn(splitter, column.Index);
							splitter.SetBinding(TreeListViewSplitter.StyleProperty, splitterBinding);
							cells.Add(splitter);
							lastColumnWasSplitter = true;
						}
					}
				}
			}

			// Update the items used for the presenter
			this.ItemsSource = cells;
		}
	}
}
