/*
 * Reads a delimited text file through the Jet OLE DB text driver, with the directory as the data
 * source, the file name queried as a table and the first row taken as column headers.
 * GetDataUnfiltered returns the rows, capped by a TOP clause when a record count is given.
 * GetDataCount runs a count query over the same connection string. On failure, both report the
 * exception to the error trace and return an empty result instead of throwing. The source exposes
 * one table, so the table list is empty.
 */
using System;
using System.Linq;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data;

namespace ArtOfTest.Common.Design.Data
{
    internal class CSVDataSource : DataSourceItem
    {

        public CSVDataSource(string fileName)
            : base(fileName)
        {
        }

        protected override DataTable GetDataUnfiltered(DataInfo testBindingInfo)
        {
            try
            {
                using (OleDbConnection conn = new OleDbConnection(
                    String.Format(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=""{0}"";Persist Security Info=False;Extended Properties='{1}'",
                    DirectoryName, "text;HDR=Yes;FMT=Delimited")))
                {

                    // Stays empty when no record limit is set, which leaves a plain "select  *
                    // from [name]"; with LoadRecordsCount 5 the query becomes "select top 5 * from
                    // [name]".
                    string top_Filter = String.Empty;
                    if (testBindingInfo.LoadRecordsCount != null)
                    {
                        top_Filter = "top " + testBindingInfo.LoadRecordsCount.Value;
                    }

                    string sql = String.Format("select {1} * from [{0}]",
                                               FileName, top_Filter);

                    DataSet dataSet = new DataSet();
                    conn.Open();
                    new OleDbDataAdapter(sql, conn).Fill(dataSet);

                    return dataSet.Tables[0];
                }
            }
            catch (Exception exception)
            {
                Common.TraceInfo.Error.ReportException(exception, "Error reading from CSV database.");
                // Any failure yields an empty table rather than null, so callers see zero rows and
                // no exception.
                return new DataTable();
            }
        }

        public override TestDataType DataType
        {
            get { return TestDataType.CSVFile; }
        }

        public override long GetDataCount(DataInfo testBindingInfo)
        {
            try
            {
                using (OleDbConnection conn = new OleDbConnection(
                    String.Format(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=""{0}"";Persist Security Info=False;Extended Properties='{1}'",
                    DirectoryName, "text;HDR=Yes;FMT=Delimited")))
                {
                    string sql = String.Format("select count(*) from [{0}]", FileName);
                    DataSet dataSet = new DataSet();
                    conn.Open();
                    new OleDbDataAdapter(sql, conn).Fill(dataSet);
                    // The count comes back in the single cell of the single result row; any
                    // failure here, including the cast, lands in the catch and returns 0.
                    return (int)dataSet.Tables[0].Rows[0][0];
                }
            }
            catch (Exception exception)
            {
                Common.TraceInfo.Error.ReportException(exception, "Error reading from CSV database.");
                return 0;
            }
        }

        public override string[] GetTablesList()
        {
            return new string[] { };
        }

        public override bool IsMultiTableSource
        {
            get { return false; }
        }
    }
}
