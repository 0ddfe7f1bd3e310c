using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using QuaneniaSoftware.Windows.Data;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid.Primitives
{
	[DesignTimeVisible(false)]
	/// <summary>
	/// Represents the row presenter control used in the header of a <see cref="TreeListView"/>.
	/// </summary>
	public class TreeListViewHeaderRowPresenter : TreeListViewRowPresenterBase
	{
		/// <summary>
		/// Initializes static members of the <see cref="TreeListViewHeaderRowPresenter"/> class.
		/// </summary>
		static TreeListViewHeaderRowPresenter()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeListViewHeaderRowPresenter), new FrameworkPropertyMetadata(typeof(TreeListViewHeaderRowPresenter)));
		}

		/// <summary>
		/// Creates the header element for the specified column.
		/// </summary>
		/// <param name="column">A <see cref="TreeListViewColumn" />.</param>
		/// <returns>
		/// A generated <see cref="UIElement" />.
		/// </returns>
		protected virtual UIElement CreateHeader(TreeListViewColumn column) {
			if (column == null)
				return null;

			return new TreeListViewColumnHeader() {
				Content = column.Header,
				ContentTemplate = column.HeaderTemplate,
				ContentTemplateSelector = column.HeaderTemplateSelector,
				Style = column.HeaderContainerStyle,
			};
		}

		/// <summary>
		/// Updates the items from the bound items source.
		/// </summary>
		protected override void UpdateItems() {
			// Clear out the items
			base.ItemsSource = null;

			// Track whether the previous column ended with a splitter
			bool hasSplitters = false;

			MultiBinding isMouseOverSplitterMultiBinding = null;
			TreeListViewColumnHeader lastColumnHeader = null;

			Binding splitterStyleBinding = new Binding();
			splitterStyleBinding.Path = new PropertyPath(TreeListView.SplitterStyleProperty);
			splitterStyleBinding.Source = this;

			List<UIElement> elementList = new List<UIElement>();
			foreach (TreeListViewColumn column in this.Columns) {
				TreeListViewColumn nextColumn = column;
				if (nextColumn == null)
					continue;

				// Create the header
				UIElement header = this.CreateHeader(nextColumn);
				if (header != null) {
					Grid.SetColumn(header, nextColumn.Index);
					elementList.Add(header);
				}

				// Create a splitter for the previous column and the current column
				if (hasSplitters) {
					TreeListViewSplitter previousCurrentSplitter = new TreeListViewSplitter();
					previousCurrentSplitter.ResizeBehavior = GridResizeBehavior.PreviousAndCurrent;
					previousCurrentSplitter.IsInHeader = true;
					Grid.SetColumn(previousCurrentSplitter, nextColumn.Index);
					previousCurrentSplitter.SetBinding(StyleProperty, splitterStyleBinding);

					elementList.Add(previousCurrentSplitter);

					// Set the IsMouseOver binding on the last column header
					if ((lastColumnHeader != null) && (isMouseOverSplitterMultiBinding != null)) {
						Binding previousCurrentSplitterBinding = new Binding(UIElement.IsMouseOverProperty.Name);
						previousCurrentSplitterBinding.Source = previousCurrentSplitter;
						isMouseOverSplitterMultiBinding.Bindings.Add(previousCurrentSplitterBinding);
						lastColumnHeader.SetBinding(TreeListViewColumnHeader.IsMouseOverSplitterProperty, isMouseOverSplitterMultiBinding);
					}
				}

				// Process the next column
				lastColumnHeader = header as TreeListViewColumnHeader;
				hasSplitters = false;
				isMouseOverSplitterMultiBinding = null;

				// Create a splitter for this column that resizes the column and next column
				if (nextColumn.IsResizable) {
					TreeListViewSplitter currentSplitter = new TreeListViewSplitter();
					currentSplitter.ResizeBehavior = GridResizeBehavior.CurrentAndNext;
					currentSplitter.IsInHeader = true;
					Grid.SetColumn(currentSplitter, nextColumn.Index);
					currentSplitter.SetBinding(StyleProperty, splitterStyleBinding);

					elementList.Add(currentSplitter);

					hasSplitters = true;

					// Create a multibinding for the column header to see if any of its splitters are the source of a mouse over
					if (lastColumnHeader != null) {
						Binding binding = new Binding(UIElement.IsMouseOverProperty.Name);
						binding.Source = currentSplitter;
						isMouseOverSplitterMultiBinding = new MultiBinding();
						isMouseOverSplitterMultiBinding.Converter = new BooleanOrConverter();
						isMouseOverSplitterMultiBinding.Bindings.Add(binding);
					}
				}
			}

			// Set the IsMouseOver binding on the last column header
			if ((lastColumnHeader != null) && (isMouseOverSplitterMultiBinding != null))
				lastColumnHeader.SetBinding(TreeListViewColumnHeader.IsMouseOverSplitterProperty, isMouseOverSplitterMultiBinding);

			base.ItemsSource = elementList;
		}
	}
}
