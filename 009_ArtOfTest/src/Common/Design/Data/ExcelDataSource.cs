/*
 * Reads worksheets of an Excel workbook through OLE DB as DataTables for data-driven tests, and
 * reports sheet names and row counts. UpdateFile rebuilds the connection string from the file
 * extension, and GetDataUnfiltered, GetDataCount and GetTablesList each open their own connection
 * with it. A ".xls" sheet is read with one query. For other extensions the sheet is read in bands
 * of columns, one query per explicit cell range, and MergeDataTables joins the bands side by side.
 * Reading failures are reported through TraceInfo and give an empty table, a count of zero, or the
 * sheet names gathered so far.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace ArtOfTest.Common.Design.Data
{
    internal class ExcelDataSource : DataSourceItem
    {
        /// <summary>
        /// This field is set only in UpdateFile; every query method opens a connection from it.
        /// </summary>
        private string connectionString;
        /// <summary>
        /// These three limits bound the band loop: the row limit ends each cell range, the first
        /// column limit stops new bands, and the OLE DB limit is the width of each band.
        /// </summary>
        private const int MAX_ROWS_EXCEL07 = 1048576;
        private const int MAX_COLUMNS_EXCEL07 = 16357;
        private const int MAX_COLUMNS_OLEDB = 255;
        #region Constructors

        /// <summary>
        /// Initial fileName
        /// </summary>
        /// <param name="fileName"></param>
        public ExcelDataSource(string fileName) : base(fileName)
        {
        }
        #endregion //Constructors
        /// <summary>
        /// Change the FilePath.
        /// </summary>
        /// <param name="file"></param>
        public override void UpdateFile(string file)
        {
            // The base update runs first because GetConnectionString reads FilePath and
            // FileExtension.
            base.UpdateFile(file);

            // Update connection string
            connectionString = GetConnectionString();
        }


        #region DataSourceItem Members
        /// <summary>
        /// Reads the records of the requested worksheet.
        /// </summary>
        /// <param name="testBindingInfo"></param>
        /// <returns></returns>
        protected override DataTable GetDataUnfiltered(DataInfo testBindingInfo)
        {
            // The table is named after the worksheet and is what the caller gets back if opening
            // or reading throws.
            DataTable recordTable = new DataTable(testBindingInfo.DataTable);
            try
            {
                using (OleDbConnection odbcConnection = new OleDbConnection(connectionString))
                {
                    odbcConnection.Open();

                    // Get records count information
                    string topRecords = string.Empty;
                    if (testBindingInfo.LoadRecordsCount.HasValue)
                    {
                        // With LoadRecordsCount of 10 the queries become "select top 10 * from
                        // [...]"; with no count the text is empty and the query is left unlimited.
                        topRecords = "top " + testBindingInfo.LoadRecordsCount.Value;
                    }

                    // Only ".xls" uses the single query; ".xlsx" and any other extension take the
                    // banded path.
                    if (FileExtension.Equals(".xls", StringComparison.OrdinalIgnoreCase))
                    {
                        recordTable = GetDataFromXSLFile(testBindingInfo, topRecords, odbcConnection);
                    }
                    else
                    {
                        recordTable = GetDataFromXSLTFile(testBindingInfo, topRecords, odbcConnection, recordTable);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex, "Error reading from Excel database.");
                
            }
            return recordTable;
        }

        private DataTable GetDataFromXSLTFile(DataInfo testBindingInfo, string topRecords, OleDbConnection odbcConnection, DataTable table)
        {
            // Bands start at columns 1, 256, 511 and so on, each band spanning 256 column
            // positions, until the start passes the column limit.
            for (int i = 1; i <= MAX_COLUMNS_EXCEL07; i += MAX_COLUMNS_OLEDB)
            {
                DataTable table1 = new DataTable();
                // For i = 1 the range is "A1:IV1048576", and for i = 256 it is "IV1:SQ1048576".
                var workSheetLocation = GetExcelColumn(i) + "1:" + GetExcelColumn(i + MAX_COLUMNS_OLEDB) + MAX_ROWS_EXCEL07;
                var selectStatement = testBindingInfo.DataTable;
                // Surrounding quotes are trimmed so the range can be appended to the sheet name,
                // turning "'My Sheet$'" into "My Sheet$A1:IV1048576".
                selectStatement = selectStatement.TrimStart('\'');//Remove any extra '
                selectStatement = selectStatement.TrimEnd('\'');//Remove any extra '
                OleDbCommand getExcelData =
                    new OleDbCommand(String.Format("select {1} * from [{0}]", EscapeTableName(selectStatement + workSheetLocation), topRecords),
                              odbcConnection);
                OleDbDataAdapter adapter = new OleDbDataAdapter(getExcelData);
                try
                {
                    adapter.Fill(table1);
                }
                catch (OleDbException)
                {
                    // A provider error on a band, such as a range the provider rejects, ends the
                    // loop, and the bands merged so far are kept.
                    break;
                }
                finally
                {
                    adapter.Dispose();
                    getExcelData.Dispose();
                }
                // A band with no rows means the sheet has no more data to the right, so reading
                // stops.
                if (table1.Rows.Count == 0)
                {
                    break;
                }
                else if (i == 1)
                {
                    // If the first band has a column named F1, the name OLE DB gives a column
                    // without a header, the banded result is discarded and the whole sheet is read
                    // with one query.
                    for (int j = 0; j < table1.Columns.Count; j++)
                    {
                        if (table1.Columns[j].ColumnName == "F1")
                        {
                            return GetDataFromXSLFile(testBindingInfo, topRecords, odbcConnection);
                        }
                    }
                }

                MergeDataTables(ref table, ref table1);
                if(table1 != null)
                   table1.Dispose();
            }

            return table;
        }

        /// <summary>
        /// Reads the whole sheet in one query, with no cell range and no band limit.
        /// </summary>
        private DataTable GetDataFromXSLFile(DataInfo testBindingInfo, string topRecords, OleDbConnection odbcConnection)
        {
            DataTable recordTable = new DataTable(testBindingInfo.DataTable);
            OleDbCommand getExcelData = new OleDbCommand(string.Format("select {1} * from [{0}]", EscapeTableName(testBindingInfo.DataTable), topRecords), odbcConnection);

            OleDbDataAdapter adapter = new OleDbDataAdapter(getExcelData);
            adapter.Fill(recordTable);

            // Close everything up.
            adapter.Dispose();
            getExcelData.Dispose();
            return recordTable;
        }

        /// <summary>
        /// Appends table1's columns to the right of table and copies its values row by row; when
        /// table has no rows yet, table1 is merged in whole.
        /// </summary>
        void MergeDataTables(ref DataTable table, ref DataTable table1)
        {
            if (table.Rows.Count == 0)
            {
                table.Merge(table1);
            }
            else
            {
                // The column count is taken before new columns are added, so it becomes the offset
                // of the first new column.
                int columnsCount = table.Columns.Count;
                int firstIterationColumnsMerged = 0;

                foreach (DataColumn column in table1.Columns)
                {
                    // A column name that already exists stops the merge at once; columns added
                    // before it stay empty because the copy step is skipped.
                    if (table.Columns.Contains(column.ColumnName))
                    {
                        TraceInfo.TestStudio.WriteLine("ERROR: ExcelDataSource duplicate columns " + column.ColumnName);
                        return;
                    }
                    else if (column.ColumnName == "F1")
                    {
                        // A column named F1 marks the first headerless column, so no columns from
                        // it onward are appended.
                        break;
                    }
                    else
                    {
                        table.Columns.Add(new DataColumn(column.ColumnName, column.DataType, column.Expression));
                        ++firstIterationColumnsMerged;
                    }
                }

                // Only rows that table already has are filled; extra rows in table1 are dropped,
                // and rows beyond table1's length keep empty new cells.
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    if (i > table1.Rows.Count - 1)
                    {
                        break;
                    }
                    else
                    {
                        for (int j = 0; j < firstIterationColumnsMerged; ++j)
                        {
                            // With 256 existing columns, value j of a band row lands in column j +
                            // 256.
                            table.Rows[i][j + columnsCount] = table1.Rows[i][j];
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Converts a 1-based column number to letters, with 'A' at code 65: 1 gives "A", and 256
        /// gives GetExcelColumn(9) + 'V', which is "IV".
        /// </summary>
        private string GetExcelColumn(int index)
        {
            int quotient = index / 26;
            if (quotient > 0)
            {
                return GetExcelColumn(quotient) + ((char)((index % 26) + 64)).ToString();
            }
            else
                return ((char)(index + 64)).ToString();
        }

        /// <summary>
        /// The number of records in the data source.
        /// </summary>
        /// <param name="testBindingInfo"></param>
        /// <returns></returns>
        public override long GetDataCount(DataInfo testBindingInfo)
        {
            long count = 0;

            try
            {
                using (OleDbConnection odbcConnection = new OleDbConnection(connectionString))
                {
                    odbcConnection.Open();

                    OleDbCommand countCmd = new OleDbCommand(String.Format("select count(*) from [{0}]", EscapeTableName(testBindingInfo.DataTable)), odbcConnection);
                    // The scalar is cast to int, and any failure here leaves the count at zero.
                    int totalRecords = (int)countCmd.ExecuteScalar();
                    count = totalRecords;
                }
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex, "Error reading from Excel database.");
               
            }
            return count;
        }
        /// <summary>
        /// File type of the DataSource
        /// </summary>
        public override TestDataType DataType
        {
            get
            {
                return TestDataType.Excel;
            }
        }
        /// <summary>
        /// Table names
        /// </summary>
        /// <returns></returns>
        public override string[] GetTablesList()
        {
            List<string> tablesList = new List<string>();
            try
            {
                using (OleDbConnection odbcConnection = new OleDbConnection(connectionString))
                {
                    odbcConnection.Open();

                    // Get the table names
                    DataTable worksheetsTable = odbcConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                    if (worksheetsTable != null)
                    {
                        foreach (DataRow row in worksheetsTable.Rows)
                        {
                            tablesList.Add(row["TABLE_NAME"].ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex, "Error reading from Excel database.");
                
            }
            return tablesList.ToArray();
        }

        /// <summary>
        /// Is excel source multi-table source
        /// </summary>
        public override bool IsMultiTableSource
        {
            get { return true; }
        }

        #endregion

        /// <summary>
        /// Removes closing brackets so a worksheet name cannot leave its bracketed identifier.
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        private static string EscapeTableName(string tableName)
        {
            if (tableName == null)
            {
                return null;
            }

            // Only ']' is removed, so "Sheet]1$" becomes "Sheet1$"; null is returned as null.
            return tableName.Replace("]", string.Empty);
        }

        /// <summary>
        /// Build the connection string based on the type of Excel file.
        /// </summary>
        /// <returns></returns>
        private string GetConnectionString()
        {
            // Build Connection String
            string cs = string.Empty;
            // ".xlsx" files use the ACE provider with IMEX=1, which reads columns of mixed types
            // as text. Every other extension gets the Jet provider for the older Excel 8.0 format,
            // and both settings treat the first row as headers.
            if (FileExtension.Equals(".xlsx", StringComparison.OrdinalIgnoreCase))
            {
                cs = string.Format("Provider=Microsoft.ACE.OLEDB.12.0;Data Source=\"{0}\";Extended Properties=\"Excel 12.0;IMEX=1;HDR=1;\"", this.FilePath);
            }
            else
            {
                cs = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"{0}\";Extended Properties=\"Excel 8.0;HDR=YES;\"", this.FilePath);
            }

            return cs;
        }
    }
}
