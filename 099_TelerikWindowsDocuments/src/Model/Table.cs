/*
 * Models a table block in a flow document: rows of cells, a column grid, and table formatting kept
 * in one TableProperties object and exposed through style property definitions with defaults.
 * Structure edits (adding rows or columns, deleting rows) first check HasFixedStructure, build new
 * rows and cells by copying neighbours, and then refresh conditional table-style formatting.
 * Batches wrapped in BeginTableStructureUpdate/EndTableStructureUpdate defer that refresh to the
 * End call. During layout, RecalculateTableGrid assigns span-aware grid indexes and runs the
 * auto-fit width pass. RecalculateRowHeights then measures cell boxes and derives grid row
 * heights, with CalculateCellWidth and CalculateCellHeight summing columns or rows plus cell
 * spacing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using Telerik.Windows.Documents.Core.Data;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Model.Themes;
using Telerik.Windows.Documents.Utils;
using LayoutingColor = System.Windows.Media.Color;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Defines a table block.
    /// </summary>
    [ContentProperty("Rows")]
	public class Table : Block
	{
		#region PreferredWidth

		/// <summary>
		/// Default is an Auto width; like the other definitions, the lambda selects the matching
		/// field inside TableProperties where the value is stored.
		/// </summary>
		public static readonly StylePropertyDefinition<TableWidthUnit, TableProperties> PreferredWidthProperty = new StylePropertyDefinition<TableWidthUnit, TableProperties>(
			"PreferredWidth",
			StylePropertyOptions.AffectsLayout,
			p => p.preferredWidthProperty,
			new TableWidthUnit(TableWidthUnitType.Auto));

		/// <summary>
		/// Gets or sets the preferred width of the table.
		/// </summary>
		[XamlSerializable]
		public TableWidthUnit PreferredWidth
		{
			get
			{
				return this.properties.PreferredWidth;
			}
			set
			{
				this.properties.PreferredWidth = value;
			}
		}

		#endregion

		#region FlowDirection

		/// <summary>
		/// The definition is nullable but the default is LeftToRight; LeftMargin and RightMargin
		/// read this to decide which side receives TableIndent.
		/// </summary>
		public static readonly StylePropertyDefinition<FlowDirection?, TableProperties> FlowDirectionProperty =
            new StylePropertyDefinition<FlowDirection?, TableProperties>(
                "FlowDirection",
                StylePropertyOptions.AffectsLayout,
                p => p.flowDirectionProperty,
                FlowDirection.LeftToRight);

		/// <summary>
		/// Gets or sets the flow direction of the table.
		/// </summary>
		[XamlSerializable(FlowDirection.LeftToRight)]
		public FlowDirection FlowDirection
		{
			get
			{
				return this.properties.FlowDirection;
			}
			set
			{
				this.properties.FlowDirection = value;
			}
		}

		#endregion

		#region LayoutMode

		/// <summary>
		/// Defaults to AutoFit when neither the table nor its style sets a mode.
		/// </summary>
		public static readonly StylePropertyDefinition<TableLayoutMode?, TableProperties> LayoutModeProperty = new StylePropertyDefinition<TableLayoutMode?, TableProperties>(
			"LayoutMode",
			StylePropertyOptions.AffectsLayout,
			p => p.layoutModeProperty,
			TableLayoutMode.AutoFit);

		[XamlSerializable]
		public TableLayoutMode LayoutMode
		{
			get
			{
				return this.properties.LayoutMode;
			}
			set
			{
				this.properties.LayoutMode = value;
			}
		}

		#endregion

		#region Borders

		/// <summary>
		/// Uses no layout option; a change to this property is instead caught in
		/// OnPropertyValueChanged, which invalidates the border grid.
		/// </summary>
		public static readonly StylePropertyDefinition<TableBorders, TableProperties> BordersProperty = new StylePropertyDefinition<TableBorders, TableProperties>(
			"Borders",
			StylePropertyOptions.None,
			p => p.bordersProperty,
            DocumentDefaultSettings.DEFAULT_TABLE_BORDERS);

		[XamlSerializable]
		public TableBorders Borders
		{
			get
			{
				return this.properties.Borders;
			}
			set
			{
				this.properties.Borders = value;
			}
		}

		#endregion

		#region CellPadding

		public static readonly StylePropertyDefinition<Padding?, TableProperties> CellPaddingProperty = new StylePropertyDefinition<Padding?, TableProperties>(
			"CellPadding",
			StylePropertyOptions.AffectsLayout,
			p => p.cellPaddingProperty,
			DocumentDefaultSettings.DEFAULT_CELL_PADDING);

		/// <summary>
		/// Gets or sets the grid layout padding values (of a cell in the table).
		/// </summary>
		[XamlSerializable]
		public Padding CellPadding
		{
			get
			{
				return this.properties.CellPadding;
			}
			set
			{
				this.properties.CellPadding = value;
			}
		}

		#endregion

		#region CellSpacing

		/// <summary>
		/// Default 0. The value feeds TotalCellSpacing, CalculateCellWidth, CalculateCellHeight and
		/// the height split for row-spanning cells.
		/// </summary>
		public static readonly StylePropertyDefinition<double?, TableProperties> CellSpacingProperty = new StylePropertyDefinition<double?, TableProperties>(
			"CellSpacing",
			StylePropertyOptions.AffectsLayout,
			p => p.cellSpacingProperty,
			0d);

		/// <summary>
		/// Gets or sets the cell spacing between table cells.
		/// </summary>
		[XamlSerializable]
		public double CellSpacing
		{
			get
			{
				return this.properties.CellSpacing;
			}
			set
			{
				this.properties.CellSpacing = value;
			}
		}

		#endregion

		#region Background

		public static readonly StylePropertyDefinition<LayoutingColor?, TableProperties> BackgroundProperty = new StylePropertyDefinition<LayoutingColor?, TableProperties>(
			"Background",
			StylePropertyOptions.None,
			p => p.backgroundProperty,
			Colors.Transparent);

		/// <summary>
		/// Gets or sets the background color of the table.
		/// </summary>
		[XamlSerializable]
		public LayoutingColor Background
		{
			get
			{
				return this.properties.Background;
			}
			set
			{
				this.properties.Background = value;
			}
		}

		#endregion

		#region TableIndent

		/// <summary>
		/// Default 0; the indent takes effect only through LeftMargin or RightMargin below.
		/// </summary>
		public static readonly StylePropertyDefinition<double?, TableProperties> TableIndentProperty = new StylePropertyDefinition<double?, TableProperties>(
			"TableIndent",
			StylePropertyOptions.AffectsLayout,
			p => p.tableIndentProperty,
			0d);

		/// <summary>
		/// Gets or sets the table left indentation size.
		/// </summary>
		[XamlSerializable]
		public double TableIndent
		{
			get
			{
				return this.properties.TableIndent;
			}
			set
			{
				this.properties.TableIndent = value;
			}
		}

		/// <summary>
		/// Example: TableIndent 20 with LeftToRight and Left alignment gives 20; with Center
		/// alignment, or RightToLeft, it gives 0.
		/// </summary>
		internal override float LeftMargin
		{
			get
			{
				if (this.FlowDirection == FlowDirection.LeftToRight && this.HorizontalAlignment == RadHorizontalAlignment.Left)
				{
					return (float)this.TableIndent;
				}

				return 0.0f;
			}
		}

		/// <summary>
		/// Mirror of LeftMargin: for a RightToLeft table the check is still for Left alignment, and
		/// the indent is reported as a right margin.
		/// </summary>
		internal override float RightMargin
		{
			get
			{
				if (this.FlowDirection == FlowDirection.RightToLeft && this.HorizontalAlignment == RadHorizontalAlignment.Left)
				{
					return (float)this.TableIndent;
				}

				return 0.0f;
			}
		}

		#endregion

		#region HorizontalAlignment

		/// <summary>
		/// Flagged as affecting arrange only, unlike the width, indent and spacing definitions,
		/// which affect layout.
		/// </summary>
		public static readonly StylePropertyDefinition<RadHorizontalAlignment?, TableProperties> HorizontalAlignmentProperty = new StylePropertyDefinition<RadHorizontalAlignment?, TableProperties>(
			"HorizontalAlignment",
			StylePropertyOptions.AffectsArrange,
			p => p.horizontalAlignmentProperty,
			RadHorizontalAlignment.Left);

		/// <summary>
		/// Gets or sets the horizontal alignment of the table.
		/// </summary>
		[XamlSerializable(RadHorizontalAlignment.Left)]
		public RadHorizontalAlignment HorizontalAlignment
		{
			get
			{
				return this.properties.HorizontalAlignment;
			}
			set
			{
				this.properties.HorizontalAlignment = value;
			}
		}

		#endregion

		#region ThemeBackground

		public static readonly StylePropertyDefinition<ThemeColorsEnum?, TableProperties> ThemeBackgroundProperty = new StylePropertyDefinition<ThemeColorsEnum?, TableProperties>(
            "ThemeBackground",
			StylePropertyOptions.None,
			p => p.themeBackgroundProperty,
			ThemeColorsEnum.none);

		/// <summary>
		/// Gets or sets the theme color that is used as background color for the table.
		/// </summary>
		[XamlSerializable]
		public ThemeColorsEnum ThemeBackground
		{
			get
			{
				return this.properties.ThemeBackground;
			}
			set
			{
				this.properties.ThemeBackground = value;
			}
		}

		#endregion

		#region ThemeFillShade

		public static readonly StylePropertyDefinition<string, TableProperties> ThemeFillShadeProperty = new StylePropertyDefinition<string, TableProperties>(
            "ThemeFillShade",
			StylePropertyOptions.None,
			p => p.themeFillShadeProperty,
			string.Empty);

		/// <summary>
		/// Gets or sets the background color saturation modifier that is applied to a theme color in the <see cref="ThemeBackground"/> property.
		/// </summary>
		[XamlSerializable]
		public string ThemeFillShade
		{
			get
			{
				return this.properties.ThemeFillShade;
			}
			set
			{
				this.properties.ThemeFillShade = value;
			}
		}

		#endregion

		#region ThemeFillTint

		public static readonly StylePropertyDefinition<string, TableProperties> ThemeFillTintProperty = new StylePropertyDefinition<string, TableProperties>(
            "ThemeFillTint",
			StylePropertyOptions.None,
			p => p.themeFillTintProperty,
			string.Empty);

		/// <summary>
		/// Gets or sets the background color lightening modifier that is applied to a theme color in the <see cref="ThemeBackground"/> property.
		/// </summary>
		[XamlSerializable]
		public string ThemeFillTint
		{
			get
			{
				return this.properties.ThemeFillTint;
			}
			set
			{
				this.properties.ThemeFillTint = value;
			}
		}

		#endregion

		#region RowBandSize

		/// <summary>
		/// The conditional formatting pass reads the band sizes from the applied style's
		/// TableProperties, not from this table's own value.
		/// </summary>
		public static readonly StylePropertyDefinition<int?, TableProperties> RowBandSizeProperty = new StylePropertyDefinition<int?, TableProperties>(
            "RowBandSize",
			StylePropertyOptions.None,
			p => p.rowBandSizeProperty,
			0);

		/// <summary>
		/// Gets or sets the table row banding size.
		/// </summary>
		[XamlSerializable]
		public int RowBandSize
		{
			get
			{
				return this.properties.RowBandSize;
			}
			set
			{
				this.properties.RowBandSize = value;
			}
		}

		#endregion

		#region ColumnBandSize

		public static readonly StylePropertyDefinition<int?, TableProperties> ColumnBandSizeProperty = new StylePropertyDefinition<int?, TableProperties>(
            "ColumnBandSize",
			StylePropertyOptions.None,
			p => p.columnBandSizeProperty,
			0);

		/// <summary>
		/// Gets or sets the table column banding size.
		/// </summary>
		[XamlSerializable]
		public int ColumnBandSize
		{
			get
			{
				return this.properties.ColumnBandSize;
			}
			set
			{
				this.properties.ColumnBandSize = value;
			}
		}

		#endregion

		#region TableLook

		/// <summary>
		/// A fresh TableLook serves as the default; the property is serialized as a composite of
		/// its parts.
		/// </summary>
		public static readonly StylePropertyDefinition<TableLook, TableProperties> TableLookProperty = new StylePropertyDefinition<TableLook, TableProperties>(
            "TableLook",
			StylePropertyOptions.None,
			p => p.tableLookProperty,
			new TableLook());

		/// <summary>
		/// Gets or sets the properties that determine which table conditional properties to be applied to paragraphs in this table.
		/// </summary>
		[XamlCompositePropertySerializable]
		public TableLook TableLook
		{
			get
			{
				return this.properties.TableLook;
			}
			set
			{
				// Null is rejected because the setter subscribes to the new look's change event.
				Guard.ThrowExceptionIfNull(value, "value");

				// Assigning the current instance again does nothing, so no handler is added twice.
				if (this.properties.TableLook != value)
				{
					// Suppresses OnTableStructureChanged while handlers are swapped;
					// EndTableStructureUpdate then runs it once.
					this.BeginTableStructureUpdate();
					if (this.properties.TableLook != null)
					{
						// Unsubscribing keeps edits to a look that is no longer assigned from
						// reformatting this table.
						this.properties.TableLook.TableLookChanged -= this.TableLookChanged;
					}
					
					this.properties.TableLook = value;
					this.properties.TableLook.TableLookChanged += this.TableLookChanged;
					this.EndTableStructureUpdate();

					// Cached style properties are invalidated even when the style has no
					// conditional styles, whereas the End call above refreshes only when it has
					// some.
					if (this.Style != null)
					{
						this.Style.InvalidateLocalPropertiesInConditionalTableStyles();
					}
				}
			}
		}

		#endregion
		
		/// <summary>
		/// Columns hold preferred and computed widths; Rows are replaced on each
		/// RecalculateRowHeights call.
		/// </summary>
		public TableGrid Grid { get; private set; }

		/// <summary>
		/// Backing store for every style-driven property of the table.
		/// </summary>
		private readonly TableProperties properties;
		private readonly TableBorderGrid bordersGrid;
		/// <summary>
		/// True between BeginTableStructureUpdate and EndTableStructureUpdate; while set,
		/// OnTableStructureChanged does nothing.
		/// </summary>
		private bool updatingTableStructure;

		public Table()
		{
            // Properties come first because the TableLook setter at the end of the constructor
            // reads and writes them.
            this.properties = new TableProperties(this);
            // The row collection is a view over the element's child elements, so rows are document
            // children.
            this.Rows = new TableRowCollection(this.DocumentElements);
			this.Grid = new TableGrid();
			this.bordersGrid = new TableBorderGrid(this);
			this.TableRowSlicesFromPreviousPage = new List<TableRowLayoutBox>();
			// Goes through the setter so the look's change event is wired up.
			this.TableLook = new TableLook();

			// Subscribed last, so rows added by the sized constructor do raise notifications while
			// the initial setup does not.
			this.Rows.CollectionChanged += this.Rows_CollectionChanged;
		}

		/// <summary>
		/// Builds a rowsCount by columnsCount table of empty cells; zero or negative counts leave
		/// the table or its rows empty.
		/// </summary>
		public Table(int rowsCount, int columnsCount)
			: this()
		{
			for (int i = 0; i < rowsCount; i++)
			{
				TableRow row = new TableRow();
				for (int j = 0; j < columnsCount; j++)
				{
					TableCell cell = new TableCell();
					row.Cells.Add(cell);
				}

				this.Rows.Add(row);
			}
		}

		internal override bool UseStyleToEvaluateProperties
		{
			get
			{
				return true;
			}
		}

		internal List<TableRowLayoutBox> TableRowSlicesFromPreviousPage { get; private set; }

		/// <summary>
		/// True when the first layout box sits deeper than level 2 of the layout tree;
		/// FirstLayoutBox must not be null.
		/// </summary>
		internal bool IsNestedTable
		{
			get
			{
				return this.FirstLayoutBox.TreeLevel > 2;
			}
		}

		/// <summary>
		/// Spacing sits before, between and after the columns: 3 columns with spacing 2 give (3 +
		/// 1) * 2 = 8.
		/// </summary>
		internal float TotalCellSpacing
		{
			get
			{
				return (float)((this.Grid.Columns.Count + 1) * this.CellSpacing);
			}
		}

		internal bool HasCellSpacing
		{
			get
			{
				return this.CellSpacing != 0d;
			}
		}

		/// <summary>
		/// Counts only the leading run of flagged rows: with flags T, T, F, T the result is 2,
		/// because the loop stops at the first unflagged row.
		/// </summary>
		internal int RepeatOnEveryPageRowsCount
		{
			get
			{
				int count = 0;
				foreach (TableRow row in this.Rows)
				{
					if (!row.RepeatOnEveryPage)
					{
						break;
					}

					count++;
				}

				return count;
			}
		}

		internal override DocumentElementPropertiesBase Properties
		{
			get
			{
				return this.properties;
			}
		}

		#region Methods

		/// <summary>
		/// The getter snapshots the grid's preferred widths. The setter applies them by position
		/// through SetGridColumnWidth, which grows the grid but never shrinks it.
		/// </summary>
		[XamlSerializable]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public TableGridColumnWidthsSerializationInfo GridColumnWidthsSerializationInfo
		{
			get
			{
				return new TableGridColumnWidthsSerializationInfo(
					this.Grid.Columns.Select(c => c.PreferredWidth).ToArray());
			}
			set
			{
				int i = 0;

				foreach (TableWidthUnit width in value)
				{
					this.SetGridColumnWidth(i, width);
					i++;
				}
			}
		}

		/// <summary>
		/// Gets the collection of the table rows.
		/// </summary>
		public TableRowCollection Rows { get; private set; }

		/// <summary>
		/// When true, each public add-row, add-column and delete-row method throws before changing
		/// anything.
		/// </summary>
		[XamlSerializable]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool HasFixedStructure { get; set; }

		/// <summary>
		/// The copy gets the row's and cells' formatting and a copy of each cell's last paragraph,
		/// with row spans reset to 1.
		/// </summary>
		public TableRow AddRowAbove(TableRow existingRow)
		{
			this.ValidateStructureEditingPermission();

			TableRow newRow = CreateRowCopy(existingRow, true);
			return this.AddRowAbove(existingRow, newRow);
		}

		public TableRow AddRowAbove(TableRow existingRow, TableRow newRow)
		{
			this.ValidateStructureEditingPermission();

			// Validated again here because this overload is public and takes a caller-built row.
			if (existingRow.Table != this)
			{
				throw new InvalidOperationException("Row must be from the given table.");
			}

			if (newRow.Parent != null)
			{
				throw new ArgumentException("Row already added.");
			}

			this.Rows.AddBefore(existingRow, newRow);

			return newRow;
		}

		/// <summary>
		/// The copy keeps row spans and then drops every spanning cell, so the new row has no cell
		/// of its own in those columns.
		/// </summary>
		public TableRow AddRowBelow(TableRow existingRow)
		{
			this.ValidateStructureEditingPermission();

			TableRow newRow = CreateRowCopy(existingRow, false);

			// ToList snapshots the cells so removing them does not alter the collection being
			// enumerated.
			foreach (TableCell cell in newRow.Cells.ToList())
			{
				if (cell.HasRowSpan)
				{
					newRow.Cells.Remove(cell);
				}
			}

			return this.AddRowBelow(existingRow, newRow);
		}

		public TableRow AddRowBelow(TableRow existingRow, TableRow newRow)
		{
			this.ValidateStructureEditingPermission();

			if (existingRow.Table != this)
			{
				throw new InvalidOperationException("Row must be from the given table.");
			}

			if (newRow.Parent != null)
			{
				throw new ArgumentException("Row already added.");
			}

			this.Rows.AddAfter(existingRow, newRow);

			return newRow;
		}

		public TableRow AddRow()
		{
			this.ValidateStructureEditingPermission();

			TableRow newRow;
			// An empty table gets a blank row with no cells. Otherwise the last row is copied with
			// its row spans cleared.
			if (this.Rows.Last == null)
			{
				newRow = new TableRow();
			}
			else
			{
				newRow = CreateRowCopy(this.Rows.Last, true);
			}

			return this.AddRow(newRow);
		}

		public TableRow AddRow(TableRow newRow)
		{
			this.ValidateStructureEditingPermission();

			if (newRow.Parent != null)
			{
				throw new ArgumentException("Row already added.");
			}

			// Add is used for an empty collection and AddAfter the last row otherwise.
			if (this.Rows.First == null)
			{
				this.Rows.Add(newRow);
			}
			else
			{
				TableRow lastRow = this.Rows.Last;
				this.Rows.AddAfter(lastRow, newRow);
			}

			return newRow;
		}

		/// <summary>
		/// Index must name an existing row (0 to Count - 1), unlike the overload below, which also
		/// accepts Count to append.
		/// </summary>
		public TableRow AddRowAtIndex(int index)
		{
			this.ValidateStructureEditingPermission();

			if (index < 0 || index >= this.Rows.Count)
			{
				throw new ArgumentException("Row index out of bounds");
			}

			if (index == 0)
			{
				return this.AddRowAbove(this.Rows.First);
			}

			TableRow existingRow = this.Rows.First;
			int i = 0;
			// The loop leaves existingRow at position index - 1. For rows A, B, C and index 2, it
			// stops on B, so the copy lands at position 2.
			foreach (TableRow row in this.Rows)
			{
				i++;
				if (i > index)
				{
					break;
				}
				existingRow = row;
			}

			return this.AddRowBelow(existingRow);
		}

		/// <summary>
		/// Index 0 on an empty table falls back to AddRow, and index equal to Count ends the loop
		/// on the last row, which appends.
		/// </summary>
		public TableRow AddRowAtIndex(int index, TableRow rowToAdd)
		{
			this.ValidateStructureEditingPermission();

			if (index < 0 || index > this.Rows.Count)
			{
				throw new ArgumentException("Row index out of bounds");
			}

			if (index == 0)
			{
				if (this.Rows.First == null)
				{
					this.AddRow(rowToAdd);
				}
				else
				{
					this.AddRowAbove(this.Rows.First, rowToAdd);
				}

				return rowToAdd;
			}

			TableRow existingRow = this.Rows.First;
			int i = 0;
			foreach (TableRow row in this.Rows)
			{
				i++;
				if (i > index)
				{
					break;
				}
				existingRow = row;
			}

			this.AddRowBelow(existingRow, rowToAdd);
			return rowToAdd;
		}

		public void DeleteRow(TableRow row)
		{
			this.ValidateStructureEditingPermission();

			if (row.Table != this)
			{
				throw new InvalidOperationException("Row must be from the given table.");
			}

			// Deleting the only remaining row is silently ignored. Containers from the table's
			// first layout box are merged before the row leaves the collection, which needs a
			// layout box to exist.
			if (this.Rows.Count > 1)
			{
				this.FirstLayoutBox.DocumentCollection.MergeContainers(this.FirstLayoutBox);
				this.Rows.Remove(row);
			}
		}

		private static TableRow CreateRowCopy(TableRow row, bool clearRowSpans)
		{
			TableRow newRow = (TableRow)row.CreateElementCopy();
			foreach (TableCell cell in row.Cells)
			{
				TableCell newCell = CreateCellCopy(cell, clearRowSpans);
				newRow.Cells.Add(newCell);
			}

			return newRow;
		}

		/// <summary>
		/// Besides the cell's own formatting, the copy receives a copy of the source's last block
		/// when that block is a paragraph; any other last block adds no block to the new cell.
		/// </summary>
		private static TableCell CreateCellCopy(TableCell cell, bool clearRowSpans)
		{
			TableCell newCell = (TableCell)cell.CreateElementCopy();
			if (clearRowSpans)
			{
				newCell.RowSpan = 1;
			}

			Paragraph lastParagraph = cell.Blocks.Last as Paragraph;
			if (lastParagraph != null)
			{
				Paragraph newParagraph = (Paragraph)lastParagraph.CreateElementCopy();
				newCell.Blocks.Add(newParagraph);
			}

			return newCell;
		}

		/// <summary>
		/// Returns cells in rows above this row whose row span reaches it. A cell at grid row 1
		/// with RowSpan 3 covers rows 1 to 3, so it is returned for the row at index 3 (1 + 3 - 1
		/// &gt;= 3).
		/// </summary>
		internal List<TableCell> GetCellsIntersectingWithRow(TableRow tableRow)
		{
			if (tableRow.Table != this)
			{
				throw new InvalidOperationException("Row must be from the given table.");
			}

			int tableRowIndex = tableRow.ChildIndex;
			List<TableCell> cells = new List<TableCell>();
			foreach (TableRow row in this.Rows)
			{
				if (row == tableRow)
				{
					break;
				}

				foreach (TableCell cell in row.Cells)
				{
					if (cell.GridRowIndex + cell.RowSpan - 1 >= tableRowIndex)
					{
						cells.Add(cell);
					}
				}
			}

			return cells;
		}

		/// <summary>
		/// Inserts at the cell's grid column, so the new cells copy the cells already standing at
		/// that column.
		/// </summary>
		public IEnumerable<TableCell> AddColumnToTheLeft(TableCell existingCell)
		{
			if (existingCell.Row.Table != this)
			{
				throw new InvalidOperationException("Cell must be from the given table.");
			}

			int columnIndex = existingCell.GridColumnIndex;
			return this.AddColumnAtIndex(columnIndex, false);
		}

		/// <summary>
		/// Inserts just past the cell's span: a cell at column 1 with ColumnSpan 2 gives index 3.
		/// </summary>
		public IEnumerable<TableCell> AddColumnToTheRight(TableCell existingCell)
		{
			if (existingCell.Row.Table != this)
			{
				throw new InvalidOperationException("Cell must be from the given table.");
			}

			int columnIndex = existingCell.GridColumnIndex;
			return this.AddColumnAtIndex(columnIndex + existingCell.ColumnSpan, true);
		}

		/// <summary>
		/// int.MaxValue is never below the column count, so every row gets a copy of its last cell
		/// appended.
		/// </summary>
		public IEnumerable<TableCell> AddColumn()
		{
			return this.AddColumnAtIndex(int.MaxValue, true);
		}

		private IEnumerable<TableCell> AddColumnAtIndex(int index, bool insertingToRight)
		{
			this.ValidateStructureEditingPermission();
			// Batching defers conditional formatting until every row is edited.
			this.BeginTableStructureUpdate();
			this.FirstLayoutBox.DocumentCollection.MergeContainers();

			List<TableCell> newCells = new List<TableCell>();
			foreach (TableRow row in this.Rows)
			{
				bool added = false;
				// Relies on GridColumnIndex values from the last RecalculateGridIndexes. A cell
				// that starts left of the index but spans across it is not split; the new cell
				// goes before the next cell that starts at or after the index.
				if (index < this.Grid.Columns.Count)
				{
					foreach (TableCell cell in row.Cells)
					{
						if (cell.GridColumnIndex >= index)
						{
							TableCell newCell = null;

							if (insertingToRight)
							{
								// Inserting to the right copies the left neighbour so the new
								// column matches its left side. The cell itself is the fallback
								// when it is first in the row.
								newCell = CreateCellCopy((cell.PreviousSibling as TableCell) ?? cell, true);
							}
							else
							{
								newCell = CreateCellCopy(cell, true);
							}
							// Both spans are reset so the new cell fills exactly one grid slot.
							newCell.ColumnSpan = 1;
							newCell.RowSpan = 1;
							row.Cells.AddBefore(cell, newCell);
							newCells.Add(newCell);
							added = true;
							break;
						}
					}
				}

				// Reached when the index is past the grid or no cell in this row starts at or
				// after it.
				if (!added)
				{
					TableCell newCell = CreateCellCopy(row.Cells.Last, true);
					newCell.ColumnSpan = 1;
					newCell.RowSpan = 1;
					row.Cells.Add(newCell);
					newCells.Add(newCell);
				}
			}

			{
				// New grid column takes the preferred width of the column at the insertion position
				TableGridColumn newGridColumn = new TableGridColumn();
				if (this.Grid.Columns.Count > 0)
				{
					// The index is clamped to the last column. With 4 columns, AddColumn copies
					// column 3's width, and the insert below places the new column at position 4.
					newGridColumn.PreferredWidth = this.Grid.Columns[Math.Min(index, this.Grid.Columns.Count - 1)].PreferredWidth;
				}
				this.Grid.Columns.Insert(Math.Min(index, this.Grid.Columns.Count), newGridColumn);

				// Ends the batch, which refreshes conditional formatting once for all the new
				// cells.
				this.EndTableStructureUpdate();
				return newCells;
			}
		}

		#endregion

		/// <summary>
		/// Creates a new instance of the element
		/// </summary>
		/// <returns>A new instance of the table.</returns>
		protected override DocumentElement CreateNewElementInstance()
		{
			return new Table();
		}

		public override LayoutBox CreateLayoutBox(DocumentStructureCollection documentCollection)
		{
			return new TableLayoutBox(this, documentCollection);
		}

		/// <summary>
		/// Copies the properties from the specified element.
		/// </summary>
		/// <param name="fromElement">The element to copy from.</param>
		protected override void CopyPropertiesFromOverride(DocumentElement fromElement)
		{
			// The cast throws if the source is not a Table. After the bulk copy, four values are
			// reassigned through their setters.
			Table fromTable = (Table)fromElement;

			this.Properties.CopyPropertiesFrom(fromElement.Properties);

			this.TableIndent = fromTable.TableIndent;
			this.LayoutMode = fromTable.LayoutMode;
			this.PreferredWidth = fromTable.PreferredWidth;
			this.FlowDirection = fromTable.FlowDirection;

			// Copy properties that are not inherited from styles
			this.HasFixedStructure = fromTable.HasFixedStructure;

			// Copy the widths of the columns
			for (int i = 0; i < fromTable.Grid.Columns.Count; i++)
			{
				this.SetGridColumnWidth(i, fromTable.GetGridColumnWidth(i));
			}
		}

		/// <summary>
		/// Example: with 2 columns, index 4 adds three default columns and then sets column 4.
		/// Layout is invalidated only when the width actually changes.
		/// </summary>
		public void SetGridColumnWidth(int gridColumnIndex, TableWidthUnit width)
		{
			if (gridColumnIndex < 0)
			{
				throw new ArgumentOutOfRangeException("gridColumnIndex should be greater than or equal to 0.");
			}

			// Adding new columns if some of the gridColumnIndex columns don't exist yet.
			while (this.Grid.Columns.Count <= gridColumnIndex)
			{
				this.Grid.Columns.Add(new TableGridColumn());
			}

			if (this.Grid.Columns[gridColumnIndex].PreferredWidth != width)
			{
				this.Grid.Columns[gridColumnIndex].PreferredWidth = width;
				this.InvalidateAssociatedBoxesLayout();
			}
		}

		public TableWidthUnit GetGridColumnWidth(int gridColumnIndex)
		{
			// No range check here; an index beyond the grid fails in the list indexer.
			return this.Grid.Columns[gridColumnIndex].PreferredWidth;
		}

		#region Internal methods

		/// <summary>
		/// Assigns grid positions with an occupancy matrix of (row, column) slots. Example: row 0
		/// has cell A (RowSpan 2) and cell B, and row 1 has cell C; slot (1,0) is taken by A, so C
		/// gets column 1. Unwritten entries are read as null rows and false slots.
		/// </summary>
		internal void RecalculateGridIndexes()
		{
			ExpandoList<ExpandoList<bool>> gridMemmory = new ExpandoList<ExpandoList<bool>>();
			int columnIndex = 0;
			int rowIndex = 0;

			foreach (TableRow row in this.Rows)
			{
				columnIndex = 0;

				foreach (TableCell cell in row.Cells)
				{
					// Cells marked for deletion take no slots, so later cells shift left into
					// their place.
					if (cell.IsMarkedForDeletion)
					{
						continue;
					}

					if (gridMemmory[rowIndex] == null)
					{
						gridMemmory[rowIndex] = new ExpandoList<bool>();
					}

					while (gridMemmory[rowIndex][columnIndex])
					{
						columnIndex++;
					}

					// Marks every slot the cell covers across its column and row spans, including
					// slots in rows below.
					for (int i = 0; i < cell.ColumnSpan; i++)
					{
						for (int j = 0; j < cell.RowSpan; j++)
						{
							if (gridMemmory[rowIndex + j] == null)
							{
								gridMemmory[rowIndex + j] = new ExpandoList<bool>();
							}

							gridMemmory[rowIndex + j][columnIndex + i] = true;
						}
					}

					cell.GridRowIndex = rowIndex;
					cell.GridColumnIndex = columnIndex;
					// Advances only one slot; the next cell's while loop skips the rest of this
					// cell's span because those slots are already marked.
					columnIndex++;
				}

				row.GridRowIndex = rowIndex;
				rowIndex++;
			}
		}

		/// <summary>
		/// Sizes the grid to the cells. It grows to cover each cell's last spanned column, then
		/// trims columns beyond the highest one. For example, cells reaching column 3 leave 4
		/// columns. A table with no cells keeps at most one column.
		/// </summary>
		internal void EnsureProperTableGridColumnsCount()
		{
			foreach (TableGridColumn column in this.Grid.Columns)
			{
				column.ResetColumnMinMaxWidths();
			}

			int columnGridIndex;
			int gridColumnsCount = 0;
			foreach (TableRow row in this.Rows)
			{
				foreach (TableCell cell in row.Cells)
				{
					columnGridIndex = cell.GridColumnIndex;
					gridColumnsCount = Math.Max(gridColumnsCount, columnGridIndex + cell.ColumnSpan - 1);

					while (this.Grid.Columns.Count < columnGridIndex + cell.ColumnSpan)
					{
						this.Grid.Columns.Add(new TableGridColumn());
					}
				}
			}

			while (gridColumnsCount + 1 < this.Grid.Columns.Count)
			{
				this.Grid.Columns.RemoveLast();
			}
		}

		private void RecalculateColumnWidths(float measureWidth)
		{			
			TableGridMeasurer.MeasureAutoFit(this, measureWidth);
		}

		/// <summary>
		/// Rebuilds grid row heights in three passes. First, non-spanning cells raise their own
		/// row's height. Second, each non-slice row's own Height acts as a minimum. Third,
		/// row-spanning cells push any leftover height into their last row.
		/// </summary>
		internal void RecalculateRowHeights(TableLayoutBox tableBox, bool shouldMeasureCells)
		{
			TableGridRowCollection gridRows = new TableGridRowCollection();
			this.Grid.Rows = gridRows;
			List<TableCellLayoutBox> rowSpannedCells = new List<TableCellLayoutBox>();

			foreach (TableRowLayoutBox rowBox in tableBox.ChildLayoutBoxes)
			{
				// Parent links are set again on every pass before measuring.
				rowBox.SetParent(tableBox);

				foreach (TableCellLayoutBox cellBox in rowBox.ChildLayoutBoxes)
				{
					cellBox.SetParent(rowBox);

					int columnIndex = cellBox.AssociatedTableCell.GridColumnIndex;
					float width = this.CalculateCellWidth(columnIndex, cellBox.AssociatedTableCell.ColumnSpan);

					// A cell is remeasured when the caller forces it, when its row box is invalid,
					// or when it has never been given a size.
					if (shouldMeasureCells || !rowBox.IsMeasureValid || cellBox.DesiredSize.IsEmpty)
					{
                        cellBox.InvalidateMeasure();
					}

					if (!cellBox.IsMeasureValid)
					{
						cellBox.SetIsTopContainer(true);
						// Measured at the width of its spanned columns with the maximum document
						// height, so the desired height is the content's natural height.
						cellBox.Measure(new SizeF(width, RadDocument.MAX_DOCUMENT_SIZE.Height));
						cellBox.SetIsTopContainer(false);
					}

					// Grid rows are added up to the last row the cell covers, so later passes can
					// index them.
					int gridRowIndex = cellBox.AssociatedTableCell.GridRowIndex + cellBox.AssociatedTableCell.RowSpan - 1;
					while (gridRows.Count <= gridRowIndex)
					{
						gridRows.Add(new TableGridRow());
					}

					if (cellBox.AssociatedTableCell.HasRowSpan)
					{
						rowSpannedCells.Add(cellBox);
					}
					else
					{
						int gridCellRowIndex = cellBox.AssociatedTableCell.GridRowIndex;
						gridRows[gridCellRowIndex].Height = Math.Max(gridRows[gridCellRowIndex].Height, cellBox.DesiredSize.Height);
					}
				}
			}

			foreach (TableRowLayoutBox rowBox in tableBox.ChildLayoutBoxes)
			{
				if (!rowBox.IsSlice)
				{
					TableRow row = rowBox.AssociatedTableRow;
					gridRows[row.GridRowIndex].Height = (float)Math.Max(gridRows[row.GridRowIndex].Height, row.Height);
				}
			}

			// Example: a cell spans rows 0 to 2 with desired height 100, rows 0 and 1 are 30 and
			// 20, and spacing is 5. Then 100 - 30 - 5 - 20 - 5 = 40, so row 2 becomes at least 40.
			// Zero-height rows add no spacing, matching CalculateCellHeight.
			foreach (TableCellLayoutBox cellBox in rowSpannedCells)
			{
				int gridCellRowIndex = cellBox.AssociatedTableCell.GridRowIndex;
				float height = cellBox.DesiredSize.Height;
				int lastRowIndex = gridCellRowIndex + cellBox.AssociatedTableCell.RowSpan - 1;
				for (int i = gridCellRowIndex; i < lastRowIndex; i++)
				{
					height -= gridRows[i].Height;
					if (gridRows[i].Height > 0)
					{
						height -= (float)tableBox.AssociatedTable.CellSpacing;
					}
				}

				gridRows[lastRowIndex].Height = Math.Max(gridRows[lastRowIndex].Height, height);
			}
		}

		internal void RecalculateTableGrid(float measureWidth)
		{
			// Grid indexes are refreshed before the auto-fit pass, and the border grid is checked
			// after both.
			this.RecalculateGridIndexes();
			this.RecalculateColumnWidths(measureWidth);

			this.bordersGrid.CheckForChanges();
		}

		/// <summary>
		/// Columns 100 and 80 with a span of 2 and spacing 4 give 100 + 80 + 4 = 184. Every spanned
		/// column must exist in the grid.
		/// </summary>
		internal float CalculateCellWidth(int cellIndex, int columnSpan)
		{
			float width = 0;
			for (int i = cellIndex; i < cellIndex + columnSpan; i++)
			{
				width += this.Grid.Columns[i].Width;
			}

            width += (float)((columnSpan - 1) * this.CellSpacing);

			return width;
		}

		/// <summary>
		/// Spacing follows each non-zero-height row except the last. Rows 30, 0 and 20 with spacing
		/// 5 give 30 + 5 + 0 + 20 = 55.
		/// </summary>
		internal float CalculateCellHeight(int gridRowIndex, int rowSpan)
		{
			float height = 0f;

			for (int i = gridRowIndex; i < gridRowIndex + rowSpan; i++)
			{
				height += this.Grid.Rows[i].Height;
				if (this.Grid.Rows[i].Height > 0 && gridRowIndex + rowSpan - 1 != i)
				{
					height += (float)this.CellSpacing;
				}
			}

			return height;
		}

		internal override void OnInvalidateMeasure()
		{
			base.OnInvalidateMeasure();
			
			// Listeners of MeasureInvalidated are notified after the base invalidation has run.
			this.OnMeasureInvalidated();
		}

		/// <summary>
		/// By default the border grid is brought up to date before it is returned; pass false to
		/// get it as it stands.
		/// </summary>
		internal TableBorderGrid GetTableBorderGrid(bool assureValid = true)
		{
			if (assureValid)
			{
				this.bordersGrid.AssureValid();
			}

			return this.bordersGrid;
		}

		internal void InvalidateTableBorderGrid()
		{
			this.bordersGrid.Invalidate();
		}

		private void Rows_CollectionChanged(object sender, EventArgs e)
		{
			this.OnTableStructureChanged();
		}

		/// <summary>
		/// Does nothing during a batch, without a style, or when the style has no conditional
		/// styles.
		/// </summary>
		internal void OnTableStructureChanged()
		{
			if (!this.updatingTableStructure && this.Style != null && this.Style.ConditionalTableStylesCollection.Count > 0)
			{
				this.InvalidateTableConditionalFormatting();
			}
		}

		protected internal override void OnStyleChanged()
		{
			base.OnStyleChanged();

			// Recomputes the cell masks only; unlike InvalidateTableConditionalFormatting, it
			// leaves the style's cached local properties alone.
			this.RecalculateCellsConditionalFormating();
		}

		/// <summary>
		/// A single flag, not a counter: the first EndTableStructureUpdate clears it however many
		/// Begin calls came before.
		/// </summary>
		internal void BeginTableStructureUpdate()
		{
			this.updatingTableStructure = true;
		}

		internal void EndTableStructureUpdate()
		{
			this.updatingTableStructure = false;
			this.OnTableStructureChanged();
		}

		internal void RecalculateCellsConditionalFormating()
		{
			if (this.Style != null && this.Style.ConditionalTableStylesCollection.Count > 0)
			{
				foreach (TableRow row in this.Rows)
				{
					foreach (TableCell cell in row.Cells)
					{
						// Masks use physical positions (ChildIndex and collection counts), not
						// grid indexes, so cells covered by a row span do not count.
						cell.ConditionalFormatingMask = ConditionalFormatingHelper.GetTableCellConditionalFormatingMask(row.ChildIndex,
							this.Rows.Count,
							cell.ChildIndex,
							row.Cells.Count,
							this.Style.TableProperties.RowBandSize,
							this.Style.TableProperties.ColumnBandSize,
							this.TableLook,
							this.Style.ConditionalTableStylesCollection,
							row);
					}
				}
			}
		}

		internal void InvalidateTableConditionalFormatting()
		{
			this.RecalculateCellsConditionalFormating();

			if (this.Style != null)
			{
				this.Style.InvalidateLocalPropertiesInConditionalTableStyles();
			}
		}

		private void ValidateStructureEditingPermission()
		{
			if (this.HasFixedStructure)
			{
				throw new InvalidOperationException("This table has fixed structure and rows and columns cannot be added or deleted.");
			}
		}

		internal override void OnPropertyValueChanged(IStylePropertyDefinition propertyDefinition, object oldValue, object newValue)
		{
			base.OnPropertyValueChanged(propertyDefinition, oldValue, newValue);

			// Only a change to Borders invalidates the border grid; other properties rely on the
			// base handling.
			if (propertyDefinition != null && propertyDefinition == BordersProperty)
			{
				this.InvalidateTableBorderGrid();
			}
		}

		#region MeasureInvalidated

		internal event EventHandler MeasureInvalidated;

		private void OnMeasureInvalidated()
		{
			if (this.MeasureInvalidated != null)
			{
				this.MeasureInvalidated(this, EventArgs.Empty);
			}
		}

		#endregion

		/// <summary>
		/// Wired up by the TableLook setter, so any change inside the current look refreshes
		/// formatting.
		/// </summary>
		private void TableLookChanged(object sender, EventArgs e)
		{
			this.InvalidateTableConditionalFormatting();
		}

		internal void FixTableCellRowAndColumnSpanMaxValue()
		{
			// Indexes and column count are refreshed first so the clamps below use current
			// positions.
			this.RecalculateGridIndexes();
			this.EnsureProperTableGridColumnsCount();

			foreach (TableRow row in this.Rows)
			{
				foreach (TableCell cell in row.Cells)
				{
					if (cell.GridColumnIndex + cell.ColumnSpan > this.Grid.Columns.Count)
					{
						cell.ColumnSpan = this.Grid.Columns.Count - cell.GridColumnIndex;
					}

					// Example: in a 3-row table, a cell in row 1 with RowSpan 5 is clamped to 3 -
					// 1 = 2.
					if (cell.GridRowIndex + cell.RowSpan > this.Rows.Count)
					{
						cell.RowSpan = this.Rows.Count - row.GridRowIndex;
					}
				}
			}

			// The border grid is invalidated and rebuilt at once so it reflects the clamped spans.
			this.bordersGrid.Invalidate();
			this.bordersGrid.AssureValid();
		}

		#endregion
	}
}
