using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace QuaneniaSoftware.Windows.Controls.PropertyGrid {

	/// <summary>
	/// Represents a column of a <see cref="TreeListView"/>.
	/// </summary>
	[DesignTimeVisible(false)]
	public class TreeListViewColumn : DependencyObject {

		/// <summary>
		/// Identifies the <see cref="Width"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty WidthProperty = DependencyProperty.Register("Width", typeof(GridLength), typeof(TreeListViewColumn), new FrameworkPropertyMetadata(new GridLength(1.0, GridUnitType.Star), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		private CellContentType cellContentType = CellContentType.Auto;
		private bool isResizable = true;

		/// <summary>
		/// Gets or sets what a cell of the column shows: the <see cref="DisplayMemberBinding"/> text, the row content, or either.
		/// </summary>
		public CellContentType CellContentType {
			get { return this.cellContentType; }
			set { this.cellContentType = value; }
		}

		/// <summary>
		/// Gets or sets the style of the cells of the column.
		/// </summary>
		public Style CellStyle { get; set; }

		/// <summary>
		/// Gets or sets the template applied to the row content in a cell.
		/// </summary>
		public DataTemplate CellTemplate { get; set; }

		/// <summary>
		/// Gets or sets the selector of the template applied to the row content in a cell.
		/// </summary>
		public DataTemplateSelector CellTemplateSelector { get; set; }

		/// <summary>
		/// Gets or sets the binding whose text a cell shows.
		/// </summary>
		public BindingBase DisplayMemberBinding { get; set; }

		/// <summary>
		/// Gets or sets the content of the column header.
		/// </summary>
		public object Header { get; set; }

		/// <summary>
		/// Gets or sets the style of the column header.
		/// </summary>
		public Style HeaderContainerStyle { get; set; }

		/// <summary>
		/// Gets or sets the template of the column header content.
		/// </summary>
		public DataTemplate HeaderTemplate { get; set; }

		/// <summary>
		/// Gets or sets the selector of the template of the column header content.
		/// </summary>
		public DataTemplateSelector HeaderTemplateSelector { get; set; }

		/// <summary>
		/// Gets the position of the column in its <see cref="TreeListViewColumnCollection"/>.
		/// </summary>
		public int Index { get; internal set; }

		/// <summary>
		/// Gets or sets whether a splitter after the column resizes it.
		/// </summary>
		public bool IsResizable {
			get { return this.isResizable; }
			set { this.isResizable = value; }
		}

		/// <summary>
		/// Gets or sets the width of the column.
		/// </summary>
		public GridLength Width {
			get { return (GridLength)this.GetValue(TreeListViewColumn.WidthProperty); }
			set { this.SetValue(TreeListViewColumn.WidthProperty, value); }
		}
	}
}
