namespace Telerik.Windows.Documents.Model.Styles
{
    using System;
    using Telerik.Windows.Documents.Layout;

    /// <summary>
    /// Provides a specific implementation of the <see cref="StyleProperty{TValue,TPropertyContainer}"/>
    /// class suited to the <see cref="TableCell.TextAlignmentProperty"/> style property.
    /// </summary>
    public class TableCellTextAlignmentProperty : StyleProperty<RadTextAlignment?, TableCellProperties>
    {
        private TableCell cell;
        private Table parentTable;

        /// <summary>
        /// Initializes a new instance of the <see cref="TableCellTextAlignmentProperty" /> class.
        /// </summary>
        /// <param name="propertyContainer">
        /// The property container which owns the style property.
        /// </param>
        /// <param name="propertyDefinition">
        /// The style property definition that provides the definition of the style property.
        /// </param>
        public TableCellTextAlignmentProperty(TableCellProperties propertyContainer, StylePropertyDefinition<RadTextAlignment?, TableCellProperties> propertyDefinition)
            : base (propertyContainer, propertyDefinition)
        {
            if (this.PropertyContainer.OwnerDocumentElement != null)
            {
                // The owner is cast to TableCell; any other owner type throws InvalidCastException
                // here.
                this.cell = (TableCell)this.PropertyContainer.OwnerDocumentElement;

                this.parentTable = this.GetParentTable();
                this.AttachToParentTableEvents();

                this.cell.RowOrTableChanging += this.Cell_RowOrTableChanging;
                this.cell.RowOrTableChanged += this.Cell_RowOrTableChanged;
            }
        }

        /// <summary>
        /// Unlike the padding property, this listens on the cell itself, because paragraph text
        /// alignment changes arrive through the cell's StylePropertyChanged.
        /// </summary>
        private void AttachToParentTableEvents()
        {
            if (this.cell != null)
            {
                // Subscribes on every Changed call; the matching unsubscribe happens in
                // Cell_RowOrTableChanging so handlers do not accumulate.
                this.cell.StylePropertyChanged += this.cell_StylePropertyChanged;
            }
        }

        private void cell_StylePropertyChanged(object sender, StylePropertyChangeEventArgs args)
        {
            // Text alignment in table styles is stored as a paragraph property, so that definition
            // is watched, not TableCell.TextAlignmentProperty.
            if (args.PropertyDefinition == Paragraph.TextAlignmentProperty)
            {
                this.CheckForValueChange(RadValueSource.Parent);
            }
        }

        private void Cell_RowOrTableChanging(object sender, EventArgs e)
        {
            if (this.cell != null)
            {
                this.cell.StylePropertyChanged -= this.cell_StylePropertyChanged;
            }
        }

        private void Cell_RowOrTableChanged(object sender, EventArgs e)
        {
            this.parentTable = this.GetParentTable();
            this.AttachToParentTableEvents();

            this.CheckForValueChange(RadValueSource.Parent);
        }

        private Table GetParentTable()
        {
            if (this.cell.Row != null)
            {
                return this.cell.Row.Table;
            }

            return null;
        }

        /// <summary>
        /// Returns the value of the parent local value for this table cell.
        /// Checks the text alignment cell style. If it is not null returns it,
        /// otherwise returns the parent table cell text alignment value.
        /// </summary>
        /// <returns>
        /// The parent local value for this element.
        /// </returns>
        protected override RadTextAlignment? GetLocalParentValueOverride()
        {
            // Only the table style supplies an inherited alignment; without a style, null is
            // returned.
            if (this.parentTable != null && this.parentTable.Style != null)
            {
                // Read from the style's ParagraphProperties because table styles carry alignment
                // at paragraph level.
                StylePropertyBase tableCellStyleProperty = this.parentTable.Style.ParagraphProperties.GetStyleProperty(Paragraph.TextAlignmentProperty);

                if (tableCellStyleProperty.ValueSource != RadValueSource.Default)
                {
                    object styledCellTextAlignment = this.parentTable.Style.GetPropertyValue(Paragraph.TextAlignmentProperty, this.cell);
                    return styledCellTextAlignment as RadTextAlignment?;
                }
            }

            return null;
        }
    }
}
