/*
 * Abstract base for a file-backed data source, with static helpers that pick a concrete source or
 * a TestDataType from a file extension. Each instance keeps the full path, file name and folder
 * set by UpdateFile. Subclasses supply the unfiltered rows, row count, table list and type, and
 * GetData applies the binding's row range on top.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Data.Common;

using Microsoft.Win32;

namespace ArtOfTest.Common.Design.Data
{
    // This normalizes the data source
    internal abstract class DataSourceItem
    {
        private string _fileName;
        private string _filePath;
        private string _directoryName;

        public DataSourceItem( string file )
        {
            // Calls the virtual UpdateFile from the constructor, so a subclass override runs
            // before that subclass's own constructor body.
            UpdateFile(file);
        }

        /// <summary>
        /// The rows of the source, cut down to the binding's data range unless unfiltered is set.
        /// </summary>
        public DataTable GetData(DataInfo testBindingInfo, bool unfiltered)
        {
            DataTable table = GetDataUnfiltered(testBindingInfo);
            return unfiltered ? table : DataRange.FilterRange(testBindingInfo, table);
        }

        protected abstract DataTable GetDataUnfiltered(DataInfo testBindingInfo);
        public abstract long GetDataCount(DataInfo testBindingInfo);
        public abstract TestDataType DataType { get; }

        public virtual void UpdateFile(string file)
        {
            _filePath       = file;
            _fileName       = System.IO.Path.GetFileName(file);
            _directoryName  = System.IO.Path.GetDirectoryName(file);
        }

        public virtual string DataSourceName
        {
            get
            {
                return string.Format("{0} - ({1})", Path.GetFileNameWithoutExtension(FileName), DataType);
            }
        }

        public string FileName
        {
            get { return _fileName; }
        }

        public string DirectoryName
        {
            get {return _directoryName;}
        }

        public string FilePath
        {
            get {return _filePath;}
        }

        public string FileExtension
        {
            get { return Path.GetExtension(FileName);}
        }

        public static DataSourceItem GetDataSource(string filePath)
        {
            // The extension is lowercased, so 'Data.CSV' and 'data.csv' both match. An unknown
            // extension yields null, and .wssrc throws NotSupportedException.
            string extensions = System.IO.Path.GetExtension(filePath).ToLowerInvariant();

            switch(extensions)
            {
                case DataConstants.CSV:
                    return new CSVDataSource(filePath);

                case DataConstants.EXCEL:
                case DataConstants.EXCEL2:
                    return new ExcelDataSource(filePath);

                case DataConstants.WS:
                    throw new NotSupportedException("Not yet supported!");

                case DataConstants.DB:
                    return new DbDataSource(filePath);
                
                case DataConstants.XML:
                    return new XmlDataSource(filePath);
            }

            return null;
        }

        public static TestDataType CheckFileType(string fileName)
        {
            // Mirrors GetDataSource but returns only the type; an unknown or missing extension
            // gives None. DataInfo uses this to derive its type from a provider string.
            string extensions = System.IO.Path.GetExtension(fileName).ToLowerInvariant();

            switch (extensions)
            {
                case DataConstants.CSV:
                    return TestDataType.CSVFile;

                case DataConstants.EXCEL:
                case DataConstants.EXCEL2:
                    return TestDataType.Excel;

                case DataConstants.WS:
                    throw new NotSupportedException("Not yet supported!");

                case DataConstants.DB:
                    return TestDataType.DataBaseSource;

                case DataConstants.XML:
                    return TestDataType.XmlFile;
            }

            return TestDataType.None;
        }

        public static string ValidateFileName(string suggestedName)
        {
            // Sanitizes the suggested name and appends .dbsrc, giving a file name for a saved
            // database source.
            string tempName = StringUtils.SanitizeString(suggestedName);
            return tempName + DataConstants.DB;
        }

        public abstract string[] GetTablesList();

        public abstract bool IsMultiTableSource { get; }
    }
}
