namespace Telerik.Windows.Documents.Model.Styles
{
    using System;
    using Telerik.Windows.Documents.Layout;

    /// <summary>
    /// Provides a specific implementation of the <see cref="StyleProperty{TValue,TPropertyContainer}"/>
    /// class suited to <see cref="TableCell.PaddingProperty"/> style property.
    /// </summary>
    internal class TableCellPaddingProperty : StyleProperty<Padding?, TableCellProperties>
    {
        /// <summary>
        /// Set only when the properties belong to a table cell; stays null for properties owned by
        /// a style.
        /// </summary>
        private TableCell cell;
        private Table parentTable;

        /// <summary>
        /// Initializes a new instance of the <see cref="TableCellPaddingProperty"/> class.
        /// </summary>
        /// <param name="propertyContainer">
        /// The property container which owns the style property.
        /// </param>
        /// <param name="propertyDefinition">
        /// The style property definition that provides the definition of the style property.
        /// </param>
        public TableCellPaddingProperty(TableCellProperties propertyContainer, StylePropertyDefinition<Padding?, TableCellProperties> propertyDefinition)
            : base(propertyContainer, propertyDefinition)
        {
            // Properties owned by a style definition have no document element, so no event wiring
            // is done.
            if (this.PropertyContainer.OwnerDocumentElement != null)
            {
                this.cell = (TableCell)this.PropertyContainer.OwnerDocumentElement;

                this.parentTable = this.GetParentTable();
                this.AttachToParentTableEvents();

                // The table subscription must move when the cell changes row or table: Changing
                // detaches from the old table, Changed attaches to the new one.
                this.cell.RowOrTableChanging += this.Cell_RowOrTableChanging;
                this.cell.RowOrTableChanged += this.Cell_RowOrTableChanged;
            }
        }

        private void AttachToParentTableEvents()
        {
            if (this.parentTable != null)
            {
                this.parentTable.PropertyValueChanged += this.parentTable_PropertyValueChanged;
            }
        }

        private Table GetParentTable()
        {
            if (this.cell.Row != null)
            {
                return this.cell.Row.Table;
            }

            return null;
        }

        private void Cell_RowOrTableChanging(object sender, EventArgs e)
        {
            if (this.parentTable != null)
            {
                // Detaches before the cell moves, otherwise the old table would keep this property
                // alive and keep raising updates.
                this.parentTable.PropertyValueChanged -= this.parentTable_PropertyValueChanged;
            }
        }

        private void Cell_RowOrTableChanged(object sender, EventArgs e)
        {
            this.parentTable = this.GetParentTable();
            this.AttachToParentTableEvents();

            // The inherited padding may differ in the new table, so the parent value is
            // re-evaluated at once.
            this.CheckForValueChange(RadValueSource.Parent);
        }

        private void parentTable_PropertyValueChanged(object sender, StylePropertyChangeEventArgs args)
        {
            // Only the table's CellPadding affects this value; other table property changes are
            // ignored.
            if (args.PropertyDefinition == Table.CellPaddingProperty)
            {
                this.CheckForValueChange(RadValueSource.Parent);
            }
        }

        /// <summary>
        /// Returns the value of the parent local value for this table cell.
        /// Checks the padding value cell style. If it is not null returns it,
        /// otherwise returns the parent table cell padding value.
        /// </summary>
        /// <returns>
        /// The parent local value for this element.
        /// </returns>
        protected override Padding? GetLocalParentValueOverride()
        {
            // A cell without a table has no inherited padding, so null is returned and
            // lower-priority sources apply.
            if (this.parentTable != null)
            {
                // Cell padding set in the table style takes precedence over the table's own
                // CellPadding.
                Padding? styledCellPadding = this.GetPaddingFromTableCellPropertiesInStyle();
                if (styledCellPadding.HasValue)
                {
                    return styledCellPadding;
                }

                return this.parentTable.CellPadding;
            }

            return null;
        }

        private Padding? GetPaddingFromTableCellPropertiesInStyle()
        {
            if (this.parentTable.Style != null)
            {
                StylePropertyBase tableCellStyleProperty = this.parentTable.Style.TableCellProperties.GetStyleProperty(TableCell.PaddingProperty);

                // A Default value source means the style never set padding, so the style is
                // skipped and table CellPadding is used.
                if (tableCellStyleProperty.ValueSource != RadValueSource.Default)
                {
                    object styledCellPadding = this.parentTable.Style.GetPropertyValue(TableCell.PaddingProperty, this.cell);
                    return styledCellPadding as Padding?;
                }
            }

            return null;
        }
    }
}
