/*
 * Loads test data into a DataTable from one of four sources chosen by DataInfo.DataType: an
 * in-memory grid, a CSV file read through an OLE DB text connection, an XML file read into a
 * DataSet, or any ADO.NET provider queried with a select-all command. GetTestData picks the source
 * and then may narrow the rows with DataRange. Maintenance-prep runs use the range ":1", and other
 * runs use the info's range string when it is non-empty. File-based sources strip the
 * |DataDirectory| token and resolve their paths against dataFolder. No state is kept between
 * calls.
 */
using System.Linq;

namespace ArtOfTest.Common.Design.Data
{
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Data.OleDb;
    using System.IO;
    using System.Linq.Expressions;

    /// <summary>
    /// This class provides data to the SteP Automation Project 
    /// being executed.  Once the data has been obtained it is filtered by the 
    /// DataRangeString and turned over to the SteP Project so that each TestRun has
    /// one (and only one) instance of a running Project with a specified data filter.
    /// </summary>
    internal static class TestDataProvider
    {

        /// <summary>Command to select all the data from the document</summary>
        private const string GETDATA_CMD = "select * from [{0}]";
        /// <summary>
        /// The text driver takes a folder as Data Source and reads each file in it as a table; {1}
        /// carries the extended properties.
        /// </summary>
        private const string CSV_CONNECTION = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"{0}\";Persist Security Info=False;Extended Properties='{1}'";

        /// <summary>
        /// Default extended properties: the first row is a header and fields are delimited.
        /// </summary>
        private const string CVS_DEFAULT_EXTPROP = "text;HDR=Yes;FMT=Delimited";
        private const string VS_DATADIR = "|DataDirectory|";

        public static DataTable GetTestData(DataInfo info, string dataFolder, ExecutionType exeType)
        {
            DataTable documentTable = null;

            // The grid table held by info is used as is, with no reload.
            if (info.DataType == TestDataType.BuiltInGrid)
            {
                documentTable = info.BuiltInDocument;
            }
            else if (info.DataType == TestDataType.CSVFile)
            {
                documentTable = GetCSVData(info, dataFolder);
            }
            else if (info.DataType == TestDataType.XmlFile)
            {
                documentTable = GetXmlData(info, dataFolder);
            }
            else
            {
                // Any other DataType falls through to a generic provider query; the escaped name
                // "Sheet]1" gives "select * from [Sheet]]1]".
                string sqlCmdString = string.Format(GETDATA_CMD, EscapeTableName(info.DataTable));

                documentTable = new System.Data.DataTable(info.DataTable);
                // DataProvider must be a provider invariant name registered with
                // DbProviderFactories, or GetFactory throws.
                DbProviderFactory factory = DbProviderFactories.GetFactory(info.DataProvider);

                // The using blocks dispose the adapter and connection even when Open or Fill
                // throws.
                using (DbConnection conn = factory.CreateConnection())
                {
                    conn.ConnectionString = info.ConnectionString;
                    using (DbDataAdapter adapter = factory.CreateDataAdapter())
                    {
                        conn.Open();
                        DbCommand cmd = factory.CreateCommand();
                        cmd.CommandText = sqlCmdString;
                        cmd.Connection = conn;
                        adapter.SelectCommand = cmd;
                        adapter.Fill(documentTable);
                        conn.Close();
                    }
                }
            }

            // Maintenance prep is checked first, so it overrides any DataRangeString.
            if (exeType == ExecutionType.MaintenancePrep)
            {
                DataRange range = new DataRange();
                return range.GetRange(":1", documentTable);
            }
            
            
            if (!string.IsNullOrEmpty(info.DataRangeString))
            {
                DataRange range = new DataRange();
                return range.GetRange(info.DataRangeString, documentTable);
            }
            return documentTable;

        }

        private static string EscapeTableName(string tableName)
        {
            // Doubling "]" keeps the name inside the bracket quoting; null passes through and
            // yields "select * from []".
            return tableName == null ? null : tableName.Replace("]", "]]");
        }

        private static DataTable GetXmlData(DataInfo info, string dataFolder)
        {
            // Leading backslashes are trimmed so Path.Combine does not treat the rest as rooted
            // and drop dataFolder; "C:\T" with "|DataDirectory|\d.xml" gives "C:\T\d.xml".
            string fileName = Path.Combine(dataFolder, info.ConnectionString.Replace(VS_DATADIR, "").TrimStart('\\'));

            System.Data.DataSet dataSet = new DataSet();
            dataSet.ReadXml(fileName);

            // An empty DataTable name picks the first table; a name not in the set makes the
            // DataTableCollection indexer return null.
            if (dataSet.Tables.Count == 0)
            {
                throw new ArgumentException(string.Format("Xml file '{0}' contains zero tables", fileName));
            }
            else if (string.IsNullOrEmpty(info.DataTable))
            {
                return dataSet.Tables[0];
            }
            else
            {
                return dataSet.Tables[info.DataTable];
            }
        }

        private static DataTable GetCSVData(DataInfo info, string dataFolder)
        {
            Exception ex = null;
            var conn = new OleDbConnection(GetCSVConnectionString(info.ConnectionString, dataFolder));
                
            // Only the file-name part of info.DataTable is the table, because the folder already
            // comes from the connection string.
            string sqlCmdString = string.Format(GETDATA_CMD, EscapeTableName(Path.GetFileName(info.DataTable)));
            DataSet ds = new DataSet();
            // A failure is held so that finally closes the connection first, and it is rethrown
            // afterwards.
            try
            {
                conn.Open();
                OleDbDataAdapter adap = new OleDbDataAdapter(sqlCmdString, conn);
                adap.Fill(ds);
            }
            catch (Exception e)
            {
                ex = e;
            }
            finally
            {
                conn.Close();
            }
            if (ex != null)
            {
                throw ex;
            }
            

            // The select-all command fills one table, taken as the first in the set.
            return ds.Tables[0];
        }

        private static string GetCSVConnectionString(string vsConnectionString, string dataFolder)
        {
            string fileString = vsConnectionString.Replace(VS_DATADIR, "").TrimStart('\\');

            string connString;

            // A "|" left after removing the token separates the file path from custom extended
            // properties: "in.csv|text;HDR=No" gives "text;HDR=No", and any text after a second
            // "|" is ignored.
            if (fileString.Contains('|'))
            {
                string[] parts = fileString.Split('|');
                connString = string.Format(CSV_CONNECTION,
                    Path.GetDirectoryName(Path.Combine(dataFolder, parts[0])),
                    parts[1].TrimStart('\\'));

            }
            else
            {
                // With dataFolder "C:\T" and "|DataDirectory|\sub\in.csv", Data Source becomes
                // "C:\T\sub" with the default properties.
                connString = string.Format(CSV_CONNECTION, Path.GetDirectoryName(Path.Combine(dataFolder, fileString)), CVS_DEFAULT_EXTPROP);
            }


            return connString;
        }
    }
}
