/*
 * A database data source that reads a provider invariant name and a connection string from a
 * two-line file, then uses ADO.NET DbProviderFactories to open a fresh connection for each row
 * query, row count or table listing. The constructor loads that file, so every later call relies
 * on _providerName, _connectionString and _isOracle already being set. When the binding gives no
 * SQL text of its own, queries select from the bound table, quoted with double quotes for Oracle
 * providers and brackets otherwise. Static helpers test a connection string, list installed
 * providers and write a new file in the format the constructor reads back.
 */
using static ArtOfTest.Common.TraceInfo;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;

namespace ArtOfTest.Common.Design.Data
{
    class DbDataSource : DataSourceItem
    {
        
        /// <summary>
        /// Set by LoadDBInfo when the provider name contains "oracle" in any letter case; it picks
        /// the identifier quoting and how the count scalar is converted.
        /// </summary>
        private bool _isOracle;
        private string _connectionString = string.Empty;
        private string _providerName = string.Empty;
        /// <summary>
        /// LoadDBInfo throws ArgumentException on an unreadable or empty file, so construction
        /// fails rather than yielding a source with no provider.
        /// </summary>
        public DbDataSource(string fileName) : base(fileName)
        {
            LoadDBInfo();
        }

        [System.ComponentModel.ReadOnly(true)]
        public string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

        [System.ComponentModel.ReadOnly(true)]
        public string InvariantProviderName
        {
            get { return _providerName; }
            set { _providerName = value; }
        }

        /// <summary>
        /// Doubles the closing delimiter so the name stays inside its quotes: Oracle my"t becomes
        /// my""t, giving "my""t"; otherwise a]b becomes a]]b, giving [a]]b]. Null or empty names
        /// come back unchanged.
        /// </summary>
        private static string EscapeTableName(string tableName, bool isOracle)
        {
            if (string.IsNullOrEmpty(tableName))
                return tableName;
            return isOracle ? tableName.Replace("\"", "\"\"") : tableName.Replace("]", "]]");
        }
        
        protected override DataTable GetDataUnfiltered(DataInfo testBindingInfo)
        {

            DataTable result = new DataTable(testBindingInfo.DataTable); //because filtered DataRows can't be added to unfiltered DataTable. DataRow already belongs to other DataTable.
            // The table name is replaced after construction, so the returned table is always named
            // "DataBinding" whatever table was queried.
            result.TableName = "DataBinding";
            DbProviderFactory factory = DbProviderFactories.GetFactory(InvariantProviderName);

            using (DbConnection cnn = factory.CreateConnection())
            {
                cnn.ConnectionString = this.ConnectionString;
                cnn.Open();
                using (DbDataAdapter adapter = factory.CreateDataAdapter())
                {
                    string select = string.Empty;
                    // With LoadRecordsCount 10 and table Orders on a non-Oracle provider, the
                    // default query becomes "select top 10 * from [Orders]"; with no count the
                    // slot is empty.
                    if (testBindingInfo.LoadRecordsCount != null)
                        select = "top " + testBindingInfo.LoadRecordsCount.Value;

                    string sel;
                    // Custom TSql is used verbatim, so neither DataTable nor LoadRecordsCount
                    // shapes the query in that case.
                    if (string.IsNullOrEmpty(testBindingInfo.TSql))
                        sel = string.Format(_isOracle ? @"select {1} * from " + "\"{0}\"" : "select {1} * from [{0}]", EscapeTableName(testBindingInfo.DataTable, _isOracle), select);
                    else
                        sel = testBindingInfo.TSql;

                    DbCommand cmd = factory.CreateCommand();
                    cmd.CommandText = sel;
                    cmd.Connection = cnn;
                    adapter.SelectCommand = cmd;
                    // Fill adds the columns and rows to result; the connection is already open,
                    // and the using blocks dispose the adapter and the connection afterward.
                    adapter.Fill(result);
                }
            }
            return result;
        }

        public override long GetDataCount(DataInfo testBindingInfo)
        {
            long result = 0;
            DbProviderFactory factory = DbProviderFactories.GetFactory(InvariantProviderName);

            using (DbConnection cnn = factory.CreateConnection())
            {
                cnn.ConnectionString = this.ConnectionString;
                cnn.Open();
                string sel;

                // As in GetDataUnfiltered, custom TSql replaces the generated count, and its first
                // column of the first row becomes the result.
                if (String.IsNullOrEmpty(testBindingInfo.TSql))
                {
                    sel = string.Format(_isOracle ? @"select count(*) from " + "\"{0}\"" : "select count(*) from [{0}]", EscapeTableName(testBindingInfo.DataTable, _isOracle));
                }
                else
                    sel = testBindingInfo.TSql;

                DbCommand cmd = factory.CreateCommand();
                cmd.CommandText = sel;
                cmd.Connection = cnn;
                // Oracle returns the count boxed as decimal, so it is unboxed to decimal before
                // converting to long; other providers are unboxed as int. A scalar of any other
                // boxed type throws InvalidCastException.
                if (_isOracle)
                    result = (long)(decimal)cmd.ExecuteScalar();
                else
                    result = (int)cmd.ExecuteScalar();
            }
            return result;
        }

        public override TestDataType DataType
        {
            get { return TestDataType.DataBaseSource; }
        }

        /// <summary>
        /// The first line is taken as the provider invariant name and the second as the connection
        /// string; further lines are ignored, and a one-line file leaves the connection string
        /// null. Any failure is reported and rethrown as ArgumentException without the original
        /// exception.
        /// </summary>
        public void LoadDBInfo()
        {
            try
            {
                string fileData = SafeFileOperations.ReadFileContent(this.FilePath);

                if (string.IsNullOrEmpty(fileData))
                    throw new Exception("There is no a valid file content.");

                using (System.IO.StringReader sr = new System.IO.StringReader(fileData))
                {
                    this._providerName = sr.ReadLine();
                    this._connectionString = sr.ReadLine();
                }

                this._isOracle = this.InvariantProviderName.ToLower().Contains("oracle");
            }
            catch (Exception e)
            {
                Error.ReportException(e, "DbDataSource.LoadDbInfo", new object[0]);
                throw new ArgumentException("Invalid database file.");
            }
        }

        public override string[] GetTablesList()
        {
            var tables = new List<string>();
            DbProviderFactory factory = DbProviderFactories.GetFactory(InvariantProviderName);

            using (DbConnection cnn = factory.CreateConnection())
            {
                cnn.ConnectionString = this.ConnectionString;
                cnn.Open();
                // Each row of the provider's "Tables" schema collection is expected to carry a
                // TABLE_NAME column; if the schema comes back null, the list is empty.
                var tableSchema = cnn.GetSchema("Tables");
                if (tableSchema != null)
                {
                    foreach (DataRow row in tableSchema.Rows)
                    {
                        tables.Add(row["TABLE_NAME"].ToString());
                    }
                }
            }
            return tables.ToArray();
        }

        /// <summary>
        /// A database can hold several tables, which GetTablesList exposes for selection.
        /// </summary>
        public override bool IsMultiTableSource
        {
            get { return true; }
        }

        /// <summary>
        /// Checks in two stages: the generic DbConnectionStringBuilder parses the syntax, then a
        /// real connection is opened and closed. A parse failure gives a short message; any other
        /// failure, such as an unknown provider name, puts the full exception text in error. On
        /// success error stays empty.
        /// </summary>
        public static bool TestConnectionString(string invariantProviderName, string connectionString, out string error)
        {
            error = string.Empty;

            try
            {
                try
                {
                    DbConnectionStringBuilder cnnStrBuilder = new DbConnectionStringBuilder();
                    cnnStrBuilder.ConnectionString = connectionString;
                }
                catch
                {
                    error = string.Format("Connection string '{0}' is not a valid connection string.", connectionString);
                    return false;
                }

                DbProviderFactory factory = DbProviderFactories.GetFactory(invariantProviderName);

                using (DbConnection cnn = factory.CreateConnection())
                {
                    cnn.ConnectionString = connectionString;
                    cnn.Open();
                    cnn.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                error = ex.ToString();
                return false;
            }
        }

        public static List<DataProviderItem> GetProviders()
        {
            List<DataProviderItem> result = new List<DataProviderItem>();
            try
            {
                // The factory classes table lists Name, Description and InvariantName as its first
                // three columns, read here by position. On failure the error is reported and
                // whatever was collected so far is returned.
                foreach (DataRow row in DbProviderFactories.GetFactoryClasses().Rows)
                {
                    result.Add(new DataProviderItem(row[0].ToString(), row[1].ToString(), row[2].ToString()));
                }
            }
            catch (Exception ex)
            {
                Error.ReportException(ex, "DbDataSource.GetProviders", new object[0]);
            }
            return result;
        }

        /// <summary>
        /// Writes the provider and connection string on separate lines in the order LoadDBInfo
        /// reads them, returning whether CreateOrUpdateFile succeeded.
        /// </summary>
        public static bool CreateNew(string invariantName, string connectionString, string targetFilePath)
        {
            StringBuilder ST = new StringBuilder();
            ST.AppendLine(invariantName);
            ST.AppendLine(connectionString);

            return SafeFileOperations.CreateOrUpdateFile(ST.ToString(), targetFilePath);
        }
}
}
