using System;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Which conditional formats of its table style a table shows (the DOCX table look): the first and last row
    /// and column, and row and column banding. A change raises TableLookChanged, on which the table works out
    /// its cells' formatting again.
    /// </summary>
    public class TableLook
    {
        private bool firstRow = true;
        private bool lastRow;
        private bool firstColumn = true;
        private bool lastColumn;
        private bool bandedRows = true;
        private bool bandedColumns;

        public event EventHandler TableLookChanged;

        public bool FirstRow
        {
            get { return this.firstRow; }
            set { this.Set(ref this.firstRow, value); }
        }

        public bool LastRow
        {
            get { return this.lastRow; }
            set { this.Set(ref this.lastRow, value); }
        }

        public bool FirstColumn
        {
            get { return this.firstColumn; }
            set { this.Set(ref this.firstColumn, value); }
        }

        public bool LastColumn
        {
            get { return this.lastColumn; }
            set { this.Set(ref this.lastColumn, value); }
        }

        public bool BandedRows
        {
            get { return this.bandedRows; }
            set { this.Set(ref this.bandedRows, value); }
        }

        public bool BandedColumns
        {
            get { return this.bandedColumns; }
            set { this.Set(ref this.bandedColumns, value); }
        }

        private void Set(ref bool field, bool value)
        {
            if (field != value)
            {
                field = value;
                EventHandler handler = this.TableLookChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }
    }
}
