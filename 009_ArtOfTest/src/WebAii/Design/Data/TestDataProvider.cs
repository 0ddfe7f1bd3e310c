/*
 * Loads test data into a DataTable from a source chosen by DataInfo.DataType: an in-memory
 * built-in table, a CSV file read through the Jet OLE DB text provider, an XML file read into a
 * DataSet, or any other database reached through a DbProviderFactory. File paths are built by
 * removing the |DataDirectory| token from the stored connection string and resolving the rest
 * under dataFolder. After loading, GetTestData narrows the rows through DataRange, either to the
 * first row for maintenance preparation or to the configured range string.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.Xml;
using System.Data.OleDb;
using System.IO;
using System.Data.SqlClient;

namespace ArtOfTest.WebAii.Design.Data
{
    internal static class TestDataProvider
    {
        /// <summary>
        /// {0} receives a table name, or for CSV data the file name.
        /// </summary>
        private const string GETDATA_CMD = "select * from {0}";

        // CSV Connection string
        private const string CSV_CONNECTION = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"{0}\";Persist Security Info=False;" +
                                                "Extended Properties='{1}'";
        private const string CVS_DEFAULT_EXTPROP = "text;HDR=Yes;FMT=Delimited";
        /// <summary>
        /// GetXmlData and GetCSVConnectionString remove this token before combining the path with
        /// dataFolder.
        /// </summary>
        private const string VS_DATADIR = "|DataDirectory|";

        public static DataTable GetTestData(DataInfo info, string dataFolder, ExecutionType exeType)
        {
            DataTable data = null;
            if (info.DataType == TestDataType.Builtin)
            {
                data = info.BuiltInDocument;
            }
            else if (info.DataType == TestDataType.CSVFile)
            {
                data = GetCSVData(info, dataFolder);
            }
            else if (info.DataType == TestDataType.XmlFile)
            {
                data = GetXmlData(info, dataFolder);
            }
            else
            {
                string cmdString = string.Format(GETDATA_CMD, info.DataTable);
                data = new DataTable(info.DataTable);

                // GetFactory throws when info.DataProvider is not a registered provider invariant
                // name.
                DbProviderFactory factory = DbProviderFactories.GetFactory(info.DataProvider);
                using (DbConnection conn = factory.CreateConnection())
                {
                    conn.ConnectionString = info.ConnectionString;
                    using (DbDataAdapter adapter = factory.CreateDataAdapter())
                    {
                        conn.Open();
                        DbCommand cmd = factory.CreateCommand();
                        cmd.CommandText = cmdString;
                        cmd.Connection = conn;
                        adapter.SelectCommand = cmd;
                        adapter.Fill(data);
                        conn.Close();
                    }
                }
            }

            // MaintenancePrep always keeps only the first row through the range ":1" and ignores
            // DataRangeString. An empty table comes back unchanged.
            if (exeType == ExecutionType.MaintenancePrep)
            {
                DataRange range = new DataRange();
                return range.GetRange(":1", data);
            }
            else
            {
                if (!string.IsNullOrEmpty(info.DataRangeString))
                {
                    DataRange range = new DataRange();
                    return range.GetRange(info.DataRangeString, data);
                }
                else
                {
                    return data;
                }
            }
        }

        /// <summary>
        /// With no table name given it takes the first table read from the file; otherwise it takes
        /// the table with that name.
        /// </summary>
        private static DataTable GetXmlData(DataInfo info, string dataFolder)
        {
            // Leading backslashes are trimmed because Path.Combine treats a path starting with one
            // as rooted and would drop dataFolder.
            string path = Path.Combine(dataFolder, info.ConnectionString.Replace(VS_DATADIR, "").TrimStart('\\'));
            DataSet ds = new DataSet();
            ds.ReadXml(path);
            if (ds.Tables.Count == 0)
            {
                throw new ArgumentException(string.Format("Xml file '{0}' contains zero tables", path));
            }

            if (string.IsNullOrEmpty(info.DataTable))
            {
                return ds.Tables[0];
            }
            else
            {
                return ds.Tables[info.DataTable];
            }
        }

        /// <summary>
        /// An exception from Open or Fill is held until finally has closed the connection, then
        /// rethrown. The query names only the file part of info.DataTable, because the Data Source
        /// already points at the folder that holds the file.
        /// </summary>
        private static DataTable GetCSVData(DataInfo info, string dataFolder)
        {
            Exception ex = null;
            OleDbConnection conn = new OleDbConnection(GetCSVConnectionString(info.ConnectionString, dataFolder));
            string cmdString = string.Format(GETDATA_CMD, Path.GetFileName(info.DataTable));
            DataSet ds = new DataSet();
            try
            {
                conn.Open();
                OleDbDataAdapter adapter = new OleDbDataAdapter(cmdString, conn);
                adapter.Fill(ds);
            }
            catch(Exception e)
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
            return ds.Tables[0];
        }

        /// <summary>
        /// A '|' separates the file path from custom extended properties. For
        /// "|DataDirectory|\d\a.csv|text;HDR=No" with dataFolder F, Data Source becomes F\d and the
        /// extended properties become text;HDR=No. Without a '|', CVS_DEFAULT_EXTPROP is used.
        /// </summary>
        private static string GetCSVConnectionString(string vsConnectionString, string dataFolder)
        {
            string filename  = vsConnectionString.Replace(VS_DATADIR, "").TrimStart('\\');
            string connString;
            if (filename.Contains("|"))
            {
                string[] values = filename.Split('|');
                connString = string.Format(CSV_CONNECTION, Path.GetDirectoryName(Path.Combine(dataFolder, values[0])), values[1].TrimStart('\\'));
            }
            else
            {
                connString = string.Format(CSV_CONNECTION, Path.GetDirectoryName(Path.Combine(dataFolder, filename)), CVS_DEFAULT_EXTPROP);
            }
            return connString;
        }
    }
}
