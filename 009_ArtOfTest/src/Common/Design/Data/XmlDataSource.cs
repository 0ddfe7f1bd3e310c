using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;

namespace ArtOfTest.Common.Design.Data
{
    /// <summary>
    /// Loads the whole XML file into a DataSet once, then answers every query from memory.
    /// </summary>
    internal class XmlDataSource : DataSourceItem
    {
        private DataSet _dataSet;

        #region Constructors

        public XmlDataSource(string fileName) : base(fileName)
        {
        }

        #endregion //Constructors
        /// <summary>
        /// Update FilePath
        /// </summary>
        /// <param name="file"></param>
        public override void UpdateFile(string file)
        {
            base.UpdateFile(file);

            // Reloads the file right away so _dataSet always matches the current path; any load
            // error is thrown to the caller.
            EnsureData();
        }

        #region DataSourceItem Members
        /// <summary>
        /// Get unfiltered datasource.
        /// </summary>
        /// <param name="testBindingInfo"></param>
        /// <returns></returns>
        protected override DataTable GetDataUnfiltered(DataInfo testBindingInfo)
        {
            DataTable recordTable = null;

            // Get records count information
            if (string.IsNullOrEmpty(testBindingInfo.DataTable))
            {
                // With no table named, the first table is used; EnsureData guarantees there is at
                // least one.
                recordTable = _dataSet.Tables[0];
            }
            else
            {
                // An unknown name gives null here, and the code below then fails on it.
                recordTable = _dataSet.Tables[testBindingInfo.DataTable];
            }

            if (testBindingInfo.LoadRecordsCount.HasValue)
            {
                // The rows are removed from a copy, so the cached table keeps all its rows.
                // For example, a limit of 3 on 10 rows leaves rows 0 to 2.
                recordTable = recordTable.Copy();
                while (recordTable.Rows.Count > testBindingInfo.LoadRecordsCount.Value)
                {
                    recordTable.Rows.RemoveAt(testBindingInfo.LoadRecordsCount.Value);
                }
            }

            return recordTable;
        }

        /// <summary>
        /// Number of records in the xml data source.
        /// </summary>
        /// <param name="testBindingInfo"></param>
        /// <returns></returns>
        public override long GetDataCount(DataInfo testBindingInfo)
        {
            // This is the same because it's going against an in-memory view
            if (string.IsNullOrEmpty(testBindingInfo.DataTable))
            {
                return _dataSet.Tables[0].Rows.Count;
            }
            if (_dataSet.Tables.Contains(testBindingInfo.DataTable))
            {
                return _dataSet.Tables[testBindingInfo.DataTable].Rows.Count;
            }
            else //The xml file does not contain any data.
            {
                return 0;
            }
        }
        /// <summary>
        /// File type for class
        /// </summary>
        public override TestDataType DataType
        {
            get { return TestDataType.XmlFile; }
        }

        /// <summary>
        /// Table names
        /// </summary>
        /// <returns></returns>
        public override string[] GetTablesList()
        {
            List<string> result = new List<string>();
            // go through all the tables
            foreach (DataTable table in _dataSet.Tables)
            {
                result.Add(table.TableName);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Is incoming data multi-table source
        /// </summary>
        public override bool IsMultiTableSource
        {
            get { return true; }
        }

        #endregion

        private void EnsureData()
        {
            try
            {
                if (_dataSet == null)
                {
                    // Create a new DataSet.
                    _dataSet = new DataSet();
                }
                else
                {
                    // Reset removes tables, relations and schema from the earlier file.
                    _dataSet.Reset();
                }

                XmlReaderSettings settings = new XmlReaderSettings();
                // DTDs are refused and no resolver is set, so the file cannot pull in external
                // entities or documents.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(FilePath, settings))
                {
                    _dataSet.ReadXml(reader);
                }

                // A file with no tables is rejected so that Tables[0] can always be used later.
                if (_dataSet.Tables.Count == 0)
                {
                    throw new ArgumentException(string.Format("Xml file '{0}' contains zero tables", FilePath));
                }
            }
            catch (Exception ex)
            {
                // Throw a wrapper exception noting which file caused it
                throw new Exception(string.Format("Error loading the following Xml file '{0}'", FilePath), ex);
            }
        }
    }
}
