using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Media;
using System.Windows.Markup;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model.Styles;
using Telerik.Windows.Documents.Model.Themes;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Represents a table cell.
    /// </summary>
    [ContentProperty("Blocks")]
    [System.Diagnostics.DebuggerDisplay("GridRowIndex = {GridRowIndex}, GridColumnIndex = {GridColumnIndex}, RowSpan = {RowSpan}, ColumnSpan = {ColumnSpan}")]
    public class TableCell : BlockContainerBase
    {
        readonly TableCellProperties properties;
        int columnSpan;
        int rowSpan;
        TableWidthUnit preferredWidth;

        /// <summary>
        /// Initializes a new instance of the <see cref="TableCell"/> class.
        /// </summary>
        public TableCell()
        {
            this.properties = new TableCellProperties(this);
            // Spans are assigned through the setters so the at-least-1 check also applies to the
            // default settings.
            this.ColumnSpan = DocumentDefaultSettings.CELL_COLUMN_SPAN;
            this.RowSpan = DocumentDefaultSettings.CELL_ROW_SPAN;
            this.ConditionalFormatingMask = new byte[12];
        }

        /// <summary>
        /// Gets the row that contains this cell.
        /// </summary>
        public TableRow Row
        {
            get
            {
                // Null while the cell is detached. The cast throws if the parent is anything other
                // than a TableRow.
                return (TableRow)this.Parent;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the cell spans on more than one columns.
        /// </summary>
        public bool HasColumnSpan
        {
            get { return this.ColumnSpan > 1; }
        }

        /// <summary>
        /// Gets or sets the number of columns that are spanned.
        /// </summary>
        [XamlSerializable]
        public int ColumnSpan
        {
            get
            {
                return this.columnSpan;
            }
            set
            {
                // Spans below 1 are rejected; a span of 1 means the cell covers only its own grid
                // position.
                if (value < 1)
                {
                    throw new InvalidOperationException("ColumnSpan must be at least 1.");
                }

                // Re-assigning the current span is a no-op and does not invalidate layout.
                if (value != this.columnSpan)
                {
                    this.columnSpan = value;
                    this.InvalidateAssociatedBoxesLayout();
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the cell spans on more than one rows.
        /// </summary>
        public bool HasRowSpan
        {
            get { return this.RowSpan > 1; }
        }

        /// <summary>
        /// Gets or sets the number of rows that are spanned.
        /// </summary>
        [XamlSerializable]
        public int RowSpan
        {
            get
            {
                return this.rowSpan;
            }
            set
            {
                if (value < 1)
                {
                    throw new InvalidOperationException("RowSpan must be at least 1.");
                }

                // Same rule as ColumnSpan: equal values skip layout invalidation.
                if (value != this.rowSpan)
                {
                    this.rowSpan = value;
                    this.InvalidateAssociatedBoxesLayout();
                }
            }
        }

        /// <summary>
        /// Gets the index of the row.
        /// </summary>
        public int GridRowIndex { get; internal set; }

        /// <summary>
        /// Gets the index of the column.
        /// </summary>
        public int GridColumnIndex { get; internal set; }

        /// <summary>
        /// Gets or sets the preferred width of the cell.
        /// </summary>
        [XamlSerializable]
        public TableWidthUnit PreferredWidth
        {
            get
            {
                return this.preferredWidth;
            }
            set
            {
                // Only a changed width invalidates the associated layout boxes.
                if (this.preferredWidth != value)
                {
                    this.preferredWidth = value;
                    this.InvalidateAssociatedBoxesLayout();
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the cell is first in the row.
        /// </summary>
        public bool IsFirst
        {
            get
            {
                // A detached cell is neither first nor last. A row with a single cell reports that
                // cell as both.
                if (this.Row == null)
                {
                    return false;
                }

                return this.Row.Cells.First == this;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the cell is last in the row.
        /// </summary>
        public bool IsLast
        {
            get
            {
                if (this.Row == null)
                {
                    return false;
                }

                return this.Row.Cells.Last == this;
            }
        }

        internal override DocumentElementPropertiesBase Properties
        {
            get { return this.properties; }
        }

        internal byte[] ConditionalFormatingMask { get; set; }

        internal bool IsMarkedForDeletion { get; set; }

        /// <summary>
        /// Gets or sets the borders.
        /// </summary>
        [XamlSerializable]
        public TableCellBorders Borders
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

        /// <summary>
        /// Gets or sets the text alignment.
        /// </summary>
        [XamlSerializable]
        public RadTextAlignment TextAlignment
        {
            get
            {
                return this.properties.TextAlignment;
            }

            set
            {
                this.properties.TextAlignment = value;
            }
        }

        /// <summary>
        /// Gets or sets the vertical alignment.
        /// </summary>
        [XamlSerializable]
        public RadVerticalAlignment VerticalAlignment
        {
            get
            {
                return this.properties.VerticalAlignment;
            }

            set
            {
                this.properties.VerticalAlignment = value;
            }
        }

        /// <summary>
        /// Gets or sets the padding.
        /// </summary>
        [XamlSerializable]
        public Padding Padding
        {
            get
            {
                return this.properties.Padding;
            }

            set
            {
                this.properties.Padding = value;
            }
        }

        /// <summary>
        /// Gets or sets the background color.
        /// </summary>
        [XamlSerializable]
        public Color Background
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

        /// <summary>
        /// Gets or sets the theme background property.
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

        /// <summary>
        /// Gets or sets the theme fill shade.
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

        /// <summary>
        /// Gets or sets the theme fill tint.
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

        /// <summary>
        /// Creates the a new layout box for this model element.
        /// </summary>
        /// <param name="documentCollection">The document collection.</param>
        /// <returns></returns>
        public override LayoutBox CreateLayoutBox(DocumentStructureCollection documentCollection)
        {
            return new TableCellLayoutBox(this, documentCollection);
        }

        /// <summary>
        /// Creates a new instance of the derived class.
        /// </summary>
        /// <returns></returns>
        protected override DocumentElement CreateNewElementInstance()
        {
            return new TableCell();
        }

        /// <summary>
        /// Copies the properties from another element of the same type to this instance.
        /// Copying properties from another element type will result an exception.
        /// </summary>
        protected override void CopyPropertiesFromOverride(DocumentElement fromElement)
        {
            // The cast throws InvalidCastException when fromElement is not a TableCell.
            TableCell cell = (TableCell)fromElement;

            // Goes through the setters, so a span below 1 on the source throws here and changed
            // values invalidate this cell's layout.
            this.ColumnSpan = cell.ColumnSpan;
            this.RowSpan = cell.RowSpan;
            this.PreferredWidth = cell.PreferredWidth;
            // Copies the style-backed properties (borders, alignment, padding, shading) in one
            // step; the span and width fields are not part of Properties and are copied separately
            // above.
            this.Properties.CopyPropertiesFrom(cell.Properties);
        }

        /// <summary>
        /// Called when a property value of this document element is changed.
        /// </summary>
        /// <param name="propertyDefinition">The property definition.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        internal override void OnPropertyValueChanged(IStylePropertyDefinition propertyDefinition, object oldValue, object newValue)
        {
            base.OnPropertyValueChanged(propertyDefinition, oldValue, newValue);

            // Parent is the row and Parent.Parent is the table. A detached cell, or a cell in a
            // row outside any table, skips the invalidation. Only the Borders definition reaches
            // the table, because other cell properties do not affect its border grid.
            if (propertyDefinition != null && propertyDefinition == BordersProperty && this.Parent != null && this.Parent.Parent != null)
            {
                ((Table)this.Parent.Parent).InvalidateTableBorderGrid();
            }
        }

        #region Layout

        /// <summary>
        /// Returns the last layout box that has content, searching backwards from the end of the
        /// associated boxes. If every box is empty, it returns the last box, which is empty.
        /// Requires the cell to have at least one layout box.
        /// </summary>
        internal TableCellLayoutBox GetLastNonEmptyLayoutBox()
        {
            TableCellLayoutBox tableCellLayoutBox = (TableCellLayoutBox)this.LastLayoutBox;
            if (tableCellLayoutBox.IsEmptyContainer)
            {
                // Reverse() walks from the last box toward the first, so the first non-empty box
                // found is the latest one.
                foreach (TableCellLayoutBox currentTableCellLayoutBox in this.GetAssociatedLayoutBoxes().Reverse().Cast<TableCellLayoutBox>())
                {
                    if (!currentTableCellLayoutBox.IsEmptyContainer)
                    {
                        tableCellLayoutBox = currentTableCellLayoutBox;
                        break;
                    }
                }
            }

            return tableCellLayoutBox;
        }

        #endregion

        /// <summary>
        /// Base handling runs before subscribers are notified, so they observe the base class state
        /// already updated for the change.
        /// </summary>
        protected override void OnParentChanging()
        {
            base.OnParentChanging();

            this.OnRowOrTableChanging();
        }

        protected override void OnParentChanged()
        {
            base.OnParentChanged();

            this.OnRowOrTableChanged();
        }

        /// <summary>
        /// Called when the row's table changes rather than the cell's own parent. It runs the same
        /// base step and raises the same event as OnParentChanging, so subscribers see one
        /// notification path for both cases.
        /// </summary>
        internal void OnTableChanging()
        {
            base.OnParentChanging();

            this.OnRowOrTableChanging();
        }

        /// <summary>
        /// Mirrors OnParentChanged for a change of the row's table.
        /// </summary>
        internal void OnTableChanged()
        {
            base.OnParentChanged();

            this.OnRowOrTableChanged();
        }

        internal event EventHandler RowOrTableChanging;

        void OnRowOrTableChanging()
        {
            if (this.RowOrTableChanging != null)
            {
                this.RowOrTableChanging(this, EventArgs.Empty);
            }
        }

        internal event EventHandler RowOrTableChanged;

        void OnRowOrTableChanged()
        {
            if (this.RowOrTableChanged != null)
            {
                this.RowOrTableChanged(this, EventArgs.Empty);
            }
        }

        #region Style property definitions

        /// <summary>
        /// Borders declares no layout option, unlike padding and the alignments. A borders change
        /// is picked up in OnPropertyValueChanged, which invalidates the owning table's border grid
        /// instead.
        /// </summary>
        internal static readonly StylePropertyDefinition<TableCellBorders, TableCellProperties> BordersProperty = new StylePropertyDefinition<TableCellBorders, TableCellProperties>(
            "Borders",
            StylePropertyOptions.None,
            p => p.bordersProperty,
            DocumentDefaultSettings.DEFAULT_TABLE_CELL_BORDERS);

        internal static readonly StylePropertyDefinition<RadTextAlignment?, TableCellProperties> TextAlignmentProperty = new StylePropertyDefinition<RadTextAlignment?, TableCellProperties>(
            "TextAlignment",
            StylePropertyOptions.AffectsArrange,
            p => p.textAlignmentProperty,
            RadTextAlignment.Left);

        /// <summary>
        /// Represents the dependency property definition for vertical alignment.
        /// </summary>
        public static readonly StylePropertyDefinition<RadVerticalAlignment?, TableCellProperties> VerticalAlignmentProperty = new StylePropertyDefinition<RadVerticalAlignment?, TableCellProperties>(
            "VerticalAlignment",
            StylePropertyOptions.AffectsArrange,
            p => p.verticalAlignmentProperty,
            RadVerticalAlignment.Top);

        /// <summary>
        /// Represents the dependency property definition for padding.
        /// </summary>
        public static readonly StylePropertyDefinition<Padding?, TableCellProperties> PaddingProperty = new StylePropertyDefinition<Padding?, TableCellProperties>(
            "Padding",
            StylePropertyOptions.AffectsLayout,
            p => p.paddingProperty,
            DocumentDefaultSettings.DEFAULT_CELL_PADDING);

        /// <summary>
        /// Represents the dependency property definition for background.
        /// </summary>
        public static readonly StylePropertyDefinition<Color?, TableCellProperties> BackgroundProperty = new StylePropertyDefinition<Color?, TableCellProperties>(
            "Background",
            StylePropertyOptions.None,
            p => p.backgroundProperty,
            Colors.Transparent);

        /// <summary>
        /// Represents the dependency property definition for theme background.
        /// </summary>
        public static readonly StylePropertyDefinition<ThemeColorsEnum?, TableCellProperties> ThemeBackgroundProperty = new StylePropertyDefinition<ThemeColorsEnum?, TableCellProperties>(
            "ThemeBackground",
            StylePropertyOptions.None,
            p => p.themeBackgroundProperty,
            ThemeColorsEnum.none);

        /// <summary>
        /// Represents the dependency property definition for theme fill shade.
        /// </summary>
        public static readonly StylePropertyDefinition<string, TableCellProperties> ThemeFillShadeProperty = new StylePropertyDefinition<string, TableCellProperties>(
            "ThemeFillShade",
            StylePropertyOptions.None,
            p => p.themeFillShadeProperty,
            string.Empty);

        /// <summary>
        /// Represents the dependency property definition for theme fill tint.
        /// </summary>
        public static readonly StylePropertyDefinition<string, TableCellProperties> ThemeFillTintProperty = new StylePropertyDefinition<string, TableCellProperties>(
            "ThemeFillTint",
            StylePropertyOptions.None,
            p => p.themeFillTintProperty,
            string.Empty);

        #endregion
    }

    /// <summary>
    /// Represents the borders of a table cell.
    /// </summary>
    [TypeConverter(typeof(TableCellBordersConverter))]
    public class TableCellBorders
    {
        internal static readonly Border DefaultBorder = new Border(0, BorderStyle.Inherit, Colors.Black);
        /// <summary>
        /// Declared after DefaultBorder on purpose: C# runs static field initializers in textual
        /// order, and this instance is built from DefaultBorder, so moving this line above it would
        /// read DefaultBorder before it is assigned.
        /// </summary>
        internal static readonly TableCellBorders DefaultTableCellBorders = new TableCellBorders();

        private int cachedHash;
        private bool isCachedHashValid;

        readonly Border top;
        readonly Border bottom;
        readonly Border left;
        readonly Border right;
        readonly Border insideHorizontal;
        readonly Border insideVertical;

        /// <summary>
        /// Gets the top border.
        /// </summary>
        /// <value>The top border.</value>
        public Border Top
        {
            get
            {
                return this.top;
            }
        }

        /// <summary>
        /// Gets the bottom border.
        /// </summary>
        /// <value>The bottom border.</value>
        public Border Bottom
        {
            get
            {
                return this.bottom;
            }
        }

        /// <summary>
        /// Gets the left border.
        /// </summary>
        /// <value>The left border.</value>
        public Border Left
        {
            get
            {
                return this.left;
            }
        }

        /// <summary>
        /// Gets the right border.
        /// </summary>
        /// <value>The right border.</value>
        public Border Right
        {
            get
            {
                return this.right;
            }
        }

        /// <summary>
        /// Gets the inside horizontal border.
        /// </summary>
        /// <value>The inside horizontal border.</value>
        public Border InsideHorizontal
        {
            get
            {
                return this.insideHorizontal;
            }
        }

        /// <summary>
        /// Gets the inside vertical border.
        /// </summary>
        /// <value>The inside vertical border.</value>
        public Border InsideVertical
        {
            get
            {
                return this.insideVertical;
            }
        }

        /// <summary>
        /// Gets the all borders.
        /// </summary>
        /// <value>All borders.</value>
        public Border All
        {
            get
            {
                // Only the four outer borders are compared; inside borders are ignored. Returns
                // null when any outer side differs, so null here means mixed sides, not no
                // borders.
                if (this.Top != null && this.Top.Equals(this.Bottom) &&
                    this.Top.Equals(this.Left) && this.Top.Equals(this.Right))
                {
                    return this.Top;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets all including inside borders.
        /// </summary>
        public Border AllIncludingInside
        {
            get
            {
                // Returns a value only when all six borders, inside ones included, are equal to
                // Top.
                if (this.Top != null && this.Top.Equals(this.Bottom) &&
                    this.Top.Equals(this.Left) && this.Top.Equals(this.Right) &&
                    this.Top.Equals(this.InsideHorizontal) && this.Top.Equals(this.InsideVertical))
                {
                    return this.Top;
                }

                return null;
            }
        }

        /// <summary>
        /// Sets the new left border.
        /// </summary>
        /// <param name="newLeftBorder">The new left border.</param>
        /// <returns>The new set of borders.</returns>
        public TableCellBorders SetLeft(Border newLeftBorder)
        {
            // The instance is never modified; each Set method returns a new set with one side
            // replaced. The six-argument constructor takes left, top, right, bottom, inside
            // horizontal, inside vertical, in that order. A null argument becomes DefaultBorder.
            return new TableCellBorders(newLeftBorder, this.Top, this.Right, this.Bottom, this.InsideHorizontal, this.InsideVertical);
        }

        /// <summary>
        /// Sets the new top border.
        /// </summary>
        /// <param name="newTopBorder">The new top border.</param>
        /// <returns>The result border.</returns>
        public TableCellBorders SetTop(Border newTopBorder)
        {
            return new TableCellBorders(this.Left, newTopBorder, this.Right, this.Bottom, this.InsideHorizontal, this.InsideVertical);
        }

        /// <summary>
        /// Sets the new right border.
        /// </summary>
        /// <param name="newRightBorder">The new right border.</param>
        /// <returns>The new borders set.</returns>
        public TableCellBorders SetRight(Border newRightBorder)
        {
            return new TableCellBorders(this.Left, this.Top, newRightBorder, this.Bottom, this.InsideHorizontal, this.InsideVertical);
        }

        /// <summary>
        /// Sets the new bottom border.
        /// </summary>
        /// <param name="newBottomBorder">The new bottom border.</param>
        /// <returns>The new borders set.</returns>
        public TableCellBorders SetBottom(Border newBottomBorder)
        {
            return new TableCellBorders(this.Left, this.Top, this.Right, newBottomBorder, this.InsideHorizontal, this.InsideVertical);
        }

        /// <summary>
        /// Sets the new inside horizontal border.
        /// </summary>
        /// <param name="newInsideHorizontal">The new inside horizontal border.</param>
        /// <returns>The new borders.</returns>
        public TableCellBorders SetInsideHorizontal(Border newInsideHorizontal)
        {
            return new TableCellBorders(this.Left, this.Top, this.Right, this.Bottom, newInsideHorizontal, this.InsideVertical);
        }

        /// <summary>
        /// Sets the new inside vertical border.
        /// </summary>
        /// <param name="newInsideVertical">The new inside vertical border.</param>
        /// <returns>The new borders.</returns>
        public TableCellBorders SetInsideVertical(Border newInsideVertical)
        {
            return new TableCellBorders(this.Left, this.Top, this.Right, this.Bottom, this.InsideHorizontal, newInsideVertical);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableCellBorders"/> class.
        /// </summary>
        public TableCellBorders()
            : this(TableCellBorders.DefaultBorder)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableCellBorders"/> class.
        /// </summary>
        /// <param name="all">All border.</param>
        public TableCellBorders(Border all)
            : this(all, all, all, all)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableCellBorders"/> class.
        /// </summary>
        /// <param name="leftBorder">The left border.</param>
        /// <param name="topBorder">The top border.</param>
        /// <param name="rightBorder">The right border.</param>
        /// <param name="bottomBorder">The bottom border.</param>
        public TableCellBorders(Border leftBorder, Border topBorder, Border rightBorder, Border bottomBorder)
            : this(leftBorder, topBorder, rightBorder, bottomBorder, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableCellBorders"/> class.
        /// </summary>
        /// <param name="leftBorder">The left border.</param>
        /// <param name="topBorder">The top border.</param>
        /// <param name="rightBorder">The right border.</param>
        /// <param name="bottomBorder">The bottom border.</param>
        /// <param name="insideHorizontalBorder">The inside horizontal border.</param>
        /// <param name="insideVerticalBorder">The inside vertical border.</param>
        public TableCellBorders(Border leftBorder, Border topBorder, Border rightBorder, Border bottomBorder, Border insideHorizontalBorder, Border insideVerticalBorder)
        {
            // Null is never stored from this constructor; each missing side falls back to
            // DefaultBorder, so callers may pass null for any side.
            this.left = leftBorder ?? TableCellBorders.DefaultBorder;
            this.top = topBorder ?? TableCellBorders.DefaultBorder;
            this.right = rightBorder ?? TableCellBorders.DefaultBorder;
            this.bottom = bottomBorder ?? TableCellBorders.DefaultBorder;
            this.insideHorizontal = insideHorizontalBorder ?? TableCellBorders.DefaultBorder;
            this.insideVertical = insideVerticalBorder ?? TableCellBorders.DefaultBorder;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableCellBorders"/> class.
        /// </summary>
        /// <param name="style">The style.</param>
        /// <param name="color">The color.</param>
        public TableCellBorders(BorderStyle style, Color color)
        {
            // One Border instance is shared by all six sides.
            this.left = this.right = this.top = this.bottom = this.insideHorizontal = this.insideVertical = new Border(style, color);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableCellBorders"/> class.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="top">The top.</param>
        /// <param name="right">The right.</param>
        /// <param name="bottom">The bottom.</param>
        /// <param name="style">The style.</param>
        /// <param name="color">The color.</param>
        public TableCellBorders(float left, float top, float right, float bottom, BorderStyle style, Color color)
        {
            this.left = new Border(left, style, color);
            this.top = new Border(top, style, color);
            this.right = new Border(right, style, color);
            this.bottom = new Border(bottom, style, color);
            // The inside horizontal and inside vertical borders take the bottom width here, not a
            // separate value, so both match Bottom in width, style and color.
            this.insideHorizontal = new Border(bottom, style, color);
            this.insideVertical = new Border(bottom, style, color);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableCellBorders"/> class.
        /// </summary>
        /// <param name="all">All.</param>
        /// <param name="style">The style.</param>
        /// <param name="color">The color.</param>
        public TableCellBorders(float all, BorderStyle style, Color color)
        {
            // One Border instance is shared by all six sides. For example, all = 1 gives each side
            // a width of 1 with the given style and color.
            this.left = this.right = this.top = this.bottom = this.insideHorizontal = this.insideVertical = new Border(all, style, color);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableCellBorders"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        public TableCellBorders(TableCellBorders other)
        {
            // Each side gets its own Border copy rather than sharing the instance held by other.
            this.left = new Border(other.Left);
            this.top = new Border(other.Top);
            this.right = new Border(other.Right);
            this.bottom = new Border(other.Bottom);

            // When other's inside border is null, the matching field here stays null, with no
            // DefaultBorder fallback.
            if (other.InsideHorizontal != null)
            {
                this.insideHorizontal = new Border(other.InsideHorizontal);
            }
            
            if (other.InsideVertical != null)
            {
                this.insideVertical = new Border(other.InsideVertical);
            }
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
        /// <returns>
        /// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            TableCellBorders other = obj as TableCellBorders;

            // Null and objects of other types compare unequal.
            if (other == null)
            {
                return false;
            }

            // Equality covers all six borders and uses Border.Equals, not reference identity, so
            // two separately built sets with the same border values compare equal.
            return this.Left.Equals(other.Left) &&
                this.Top.Equals(other.Top) &&
                this.Right.Equals(other.Right) &&
                this.Bottom.Equals(other.Bottom) &&
                this.InsideHorizontal.Equals(other.InsideHorizontal) &&
                this.InsideVertical.Equals(other.InsideVertical);
        }

        /// <summary>
        /// Serves as a hash code for this object.
        /// </summary>
        /// <returns>
        /// A hash code for the current object.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Validated.")]
        public override int GetHashCode()
        {
            // The cached value stays valid only because the six border references are readonly and
            // set once in a constructor; any path that changes them after construction would leave
            // a stale hash.
            if (this.isCachedHashValid)
            {
                return this.cachedHash;
            }

            // The flag is set before the hash is computed and stored in the same statement, so any
            // later call returns the stored value.
            this.isCachedHashValid = true;

            // Hashes the same six borders that Equals compares, so two instances that compare
            // equal produce the same combined hash.
            return this.cachedHash = TelerikHelper.GetCombinedHashCode(
                this.Left,
                this.Top,
                this.Right,
                this.Bottom,
                this.InsideHorizontal,
                this.InsideVertical);
        }
    }
}
