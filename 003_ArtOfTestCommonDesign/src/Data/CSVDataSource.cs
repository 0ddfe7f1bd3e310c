/*
 * Reads a single CSV file through the Jet OLE DB text driver and returns its rows, cut to the
 * binding's data range. The connection points at the file's folder and the query names the file as
 * the table, so the folder acts as the database and each file as a table.
 */
using System;
using System.Security.Principal;
using System.Security.Permissions;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;

namespace ArtOfTest.Common.Design.Data
{
    internal class CSVDataSource : DataSourceItem
    {
        public CSVDataSource(string fileName)
            : base(fileName)
        {
        }

        public override DataTable GetData(DataInfo testBindingInfo)
        {
            {
                DataTable table = GetCSVData();
                return DataRange.FilterRange(testBindingInfo, table); 
            }
        }

        public override TestDataType DataType
        {
            get { return TestDataType.CSVFile; }
        }

        public DataTable GetCSVData()
        {
            Exception tempException = null;
            DataSet dsData = new DataSet();
            {
                // Data Source is the directory, not the file; the extended properties make the
                // first line the column headers.
                OleDbConnection SQLConnection = new OleDbConnection(
                    string.Format(DataConstants.CSV_CONNECTION, DirectoryName, DataConstants.CVS_DEFAULT_EXTPROP));
                string CMD = string.Format(DataConstants.GETDATA_CMD, FileName);

                try
                {
                    SQLConnection.Open();
                    OleDbDataAdapter da = new OleDbDataAdapter(CMD, SQLConnection);
                    da.Fill(dsData);
                }
                catch (Exception e)
                {
                    // The error is held here and rethrown below, so the finally block closes the
                    // connection before the caller sees the failure.
                    tempException = e;
                }
                finally
                {
                    SQLConnection.Close();
                }

            }

            if (tempException != null)
            {
                throw tempException;
            }

            // Fill creates one table for the single select, so index 0 holds the file's rows.
            return dsData.Tables[0];
        }

        /// <summary>
        /// A CSV source holds just one table, so there are no table names to offer.
        /// </summary>
        public override string[] GetTablesList()
        {
            return new string[0];
        }

        public override bool IsMultiTableSource
        {
            get { return false; }
        }
    }
}
