/*
 * Describes how a test binds to data and is persisted by data-contract serialization: a provider,
 * which is a file name or provider name, a connection string, table name, row range, optional SQL
 * and an optional built-in grid table. DataType is derived from these fields. UpdateDataType picks
 * BuiltInGrid when a grid exists and DefaultToGrid is on, and otherwise the type matching the
 * provider's file extension; DetectVSBindingDataType2 instead recognizes Visual Studio provider
 * names. UpgradeData uses that detection to turn such a binding into a file-based one and returns
 * the file to add. Most setters raise PropertyChanged for bound editors.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.Common.Design.Logging;

namespace ArtOfTest.Common.Design.Data
{
    [Serializable]
    [DataContractAttribute( Namespace="http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0" )]
    public class DataInfo : IExtensibleDataObject, INotifyPropertyChanged
    {
        private const string ComponentName = "DataInfo";

        private string _connectionString;
        private string _dataTable;
        private string _dataProvider;
        private TestDataType _dataType = TestDataType.None;
        private CustomizableDataTable _builtInDocument;
        private string _builtInDocumentKey;
        private bool _dataTypeInitialized;
        private bool _dataEnabled;
        private string _dataRange;
        private string _tSql;

        private string _xmlFilePath;

        private bool _defaultToGrid;
        private bool _hasBuiltInGrid;
        
        /// <summary>
        /// Data-contract deserialization does not run constructors, so defaults are set here;
        /// members missing from the stored XML keep these values.
        /// </summary>
        [OnDeserializing()]
        void OnDeserializing(StreamingContext sc)
        {
            this._dataType = TestDataType.None;
            this._connectionString = string.Empty;
            this._dataTable = string.Empty;
            this._dataProvider = string.Empty;
            this._dataTypeInitialized = false;
            this._dataEnabled = true;
            this._dataRange = string.Empty;

            this._defaultToGrid = true;
            this._hasBuiltInGrid = false;
            this._tSql = string.Empty;
        }

        /// <summary>
        /// Holds members the data contract does not know, so they survive a read-and-write round
        /// trip.
        /// </summary>
        [NonSerialized()]
        private ExtensionDataObject _extensionDataObject;

        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public DataInfo()
        {
            this._dataType          = TestDataType.None;
            this._connectionString  = string.Empty;
            this._dataTable         = string.Empty;
            this._dataProvider      = string.Empty;
            this._dataTypeInitialized = false;
            this._dataEnabled = true;
            this._dataRange = string.Empty;

            this._defaultToGrid = true;
            this._hasBuiltInGrid = false;
            this._tSql = string.Empty;
        }

        /// <summary>
        /// Only the four given fields are set and the rest keep CLR defaults. Unlike with the
        /// default constructor, DataEnabled and DefaultToGrid start false and the range and SQL
        /// strings start null.
        /// </summary>
        public DataInfo(string connectionString, string dataTable, string dataProvider, TestDataType dataType)
        {
            this._connectionString = connectionString;
            this._dataTable = dataTable;
            this._dataProvider = dataProvider;
            this._dataType = dataType;
        }

        /// <summary>
        /// Copy constructor used by Clone. The built-in table is shared by reference, not
        /// duplicated. LoadRecordsCount, XmlFilePath and extension data are not carried over.
        /// </summary>
        public DataInfo(DataInfo info)
        {
            this._connectionString  = info._connectionString;
            this._dataProvider      = info._dataProvider;
            this._dataTable         = info._dataTable;
            this._dataType          = info._dataType;
            this._builtInDocument   = info._builtInDocument;
            this._builtInDocumentKey = info.BuiltInDocumentKey;
            this._dataEnabled       = info._dataEnabled;
            this._dataTypeInitialized = info._dataTypeInitialized;
            this._dataRange         = info._dataRange;

            this._defaultToGrid     = info._defaultToGrid;
            this._hasBuiltInGrid    = info._hasBuiltInGrid;
            this._tSql              = info._tSql;
        }
        #endregion

        #region Browsable Properties
        [Browsable(false)]
        [DataMemberAttribute( Name="ConnectionString", IsRequired=false, EmitDefaultValue=false )]
        public string ConnectionString
        {
            get
            {
                return _connectionString;
            }
            set
            {
                _connectionString = value;
                OnPropertyChanged("ConnectionString");
            }
        }

        [DataMemberAttribute( Name="DefaultToGrid" )]
        public bool DefaultToGrid
        {
            get
            {
                return _defaultToGrid;
            }
            set
            {
                _defaultToGrid = value;
                // Toggling the grid preference changes which source wins, so the type is
                // recomputed before the change is announced.
                UpdateDataType();
                OnPropertyChanged("DefaultToGrid");
            }
        }

        [DataMemberAttribute( Name="DataRange" )]
        public string DataRangeString
        {
            get { return _dataRange; }
            set
            {
                _dataRange = value;
                OnPropertyChanged("DataRangeString");
            }
        }

        [DataMemberAttribute( Name="DataTableName" )]
        public string DataTable
        {
            get
            {
                return _dataTable;
            }
            set
            {
                if (_dataTable != value)
                {
                    _dataTable = value;
                    OnPropertyChanged("DataTable");
                }
            }
        }

        [DataMemberAttribute( Name="DataProvider" )]
        public string DataProvider
        {
            get
            {
                // Reading the provider makes sure DataType has been derived at least once, for
                // example after deserialization, which resets the initialized flag.
                if (!_dataTypeInitialized)
                {
                    UpdateDataType();
                }
                return _dataProvider;
            }
            set
            {
                // No PropertyChanged is raised for DataProvider itself. Listeners see the DataType
                // change that UpdateDataType raises through the DataType setter.
                _dataProvider = value;
                UpdateDataType();
            }
        }

        [DataMemberAttribute( Name="DataEnabled" )]
        public bool DataEnabled
        {
            get
            {
                return _dataEnabled;
            }
            set
            {
                if (_dataEnabled != value)
                {
                    _dataEnabled = value;
                    OnPropertyChanged("DataEnabled");
                }
            }
        }

        [DataMemberAttribute( Name="HasBuiltinGrid" )]
        public bool HasBuiltInGrid
        {
            get
            {
                return _hasBuiltInGrid;
            }
            set
            {
                _hasBuiltInGrid = value;
                UpdateDataType();
            }
        }
        #endregion

        #region for serialization only
        /// <summary>
        /// For serialization
        /// </summary>

        [DataMemberAttribute( Name="DataType" )]
        public TestDataType DataType
        {
            get { return _dataType;  }
            set 
            { 
                _dataType = value; 
                OnPropertyChanged("DataType");
            }
        }

        [DataMemberAttribute( Name="BuiltInData" )]
        public CustomizableDataTable BuiltInDocument
        {
            get
            {
                return _builtInDocument;
            }
            set
            {
                _builtInDocument = value;
                // Assigning a table marks the grid as present and assigning null clears it.
                // DataType is not recomputed here; UpdateDataType must be called for that.
                _hasBuiltInGrid = value != null;
            }
        }

        [DataMemberAttribute( Name="BuiltInDocumentKey" )]
        public string BuiltInDocumentKey
        {
            get
            {
                return _builtInDocumentKey;
            }
            set
            {
                _builtInDocumentKey = value;
            }
        } 


        [DataMemberAttribute( Name="TSQL", IsRequired=false )]
        public string TSql
        {
            get { return _tSql; }
            set
            {
                if (_tSql != value)
                {
                    _tSql = value;
                    OnPropertyChanged("TSql");
                }
            }
        }

        #endregion

        #region Public Methods/Properties
        /// <summary>
        /// When set, the data sources read at most this many records (not persisted).
        /// </summary>
        [Browsable(false)]
        public int? LoadRecordsCount { get; set; }

        internal string XmlFilePath
        {
            get { return _xmlFilePath; }
            set { _xmlFilePath = value; }
        }

        /// <summary>
        /// Maps a Visual Studio style binding to a type by exact provider name. The built-in grid
        /// still wins first, the two known VS CSV and XML provider names map to those file types,
        /// and any other non-empty provider is taken as a database source. Unlike UpdateDataType,
        /// it writes the field directly and raises no PropertyChanged.
        /// </summary>
        public void DetectVSBindingDataType2()
        {

            if (_hasBuiltInGrid && _defaultToGrid)
            {
                _dataType = TestDataType.BuiltInGrid;
            }
            else if (_dataProvider.Equals(VS_CSV_SOURCE))
            {
                _dataType = TestDataType.CSVFile;
            }
            else if (_dataProvider.Equals(VS_XML_SOURCE))
            {
                _dataType = TestDataType.XmlFile;
            }
            else if (!String.IsNullOrEmpty(_dataProvider))
            {
                _dataType = TestDataType.DataBaseSource;
            }
            else
            {
                _dataType = TestDataType.None;
            }

            _dataTypeInitialized = true;
        }

        /// <summary>
        /// Types the binding by extension via CheckFileType, so 'orders.xlsx' gives Excel and a
        /// provider without a known extension gives None. Going through the DataType setter raises
        /// PropertyChanged.
        /// </summary>
        public void UpdateDataType() 
        {
            if (_hasBuiltInGrid && _defaultToGrid)
            {
                DataType = TestDataType.BuiltInGrid;
            }
            else
            {
                DataType = DataSourceItem.CheckFileType(_dataProvider);
            }

            _dataTypeInitialized = true;
        }

        const string VS_CSV_SOURCE = "Microsoft.VisualStudio.TestTools.DataSource.CSV";
        const string VS_XML_SOURCE = "Microsoft.VisualStudio.TestTools.DataSource.XML";

        /// <summary>
        /// Rewrites a Visual Studio binding into a file-based one and returns the path of the file
        /// to add, or an empty string when nothing was produced.
        /// </summary>
        public string UpgradeData(string testName)
        {
            TraceInfo.Uncategorized.WriteLine(string.Format("Upgrading DataInfo object: ", _connectionString));
            string tempFileName = string.Empty;

            DetectVSBindingDataType2();

            if (_dataType == TestDataType.CSVFile || _dataType == TestDataType.XmlFile)
            {
                if (_dataType == TestDataType.CSVFile)
                {
                    // A CSV source has a single table, so any table name from the old binding is
                    // dropped; XML keeps its table name.
                    _dataTable = string.Empty;
                }

                string path = _connectionString.Replace( DataConstants.VS_DATADIR, "");
                _dataProvider = System.IO.Path.GetFileName(path);
                tempFileName = "$ROOT" + path;

                TraceInfo.Uncategorized.WriteLine(string.Format("Adding data file : {0}", tempFileName));

                _connectionString = string.Empty;
            }
            else if (_dataType == TestDataType.DataBaseSource)
            {
                // store it to temp
                string routedFileName = string.Format("{0}_dbsource.dbsrc", StringUtils.SanitizeString(testName));
                // The database settings are saved into a .dbsrc file in the temp folder, named
                // after the sanitized test name. On success the binding refers to that file by
                // name alone, and the full temp path is returned.
                string fileToCreate = System.IO.Path.Combine(System.IO.Path.GetTempPath(), routedFileName);

                if (!DbDataSource.CreateNew(_dataProvider, _connectionString, fileToCreate))
                {
                    // On failure the old provider and connection string stay and an empty string
                    // is returned.
                    TraceInfo.Uncategorized.WriteLine(string.Format("Creating '{0}' failed", fileToCreate));
                }
                else
                {
                    _connectionString = string.Empty;
                    _dataProvider = routedFileName;

                    TraceInfo.Uncategorized.WriteLine(string.Format("Adding data file : '{0}'", routedFileName));

                    tempFileName = fileToCreate;
                }
            }

            // Recomputes the type from the rewritten provider: 'users.csv' yields CSVFile and
            // 'x_dbsource.dbsrc' yields DataBaseSource, unless a built-in grid takes precedence.
            UpdateDataType();

            return tempFileName;
        }

        public void CopyFrom(DataInfo info)
        {
            this._connectionString = info._connectionString;
            this._dataProvider = info._dataProvider;
            this._dataTable = info._dataTable;
            this._dataType = info._dataType;
            this._builtInDocument = info._builtInDocument;
            this._builtInDocumentKey = info.BuiltInDocumentKey;
            this._dataEnabled = info._dataEnabled;
            this._dataTypeInitialized = info._dataTypeInitialized;
            this._dataRange = info._dataRange;

            this._defaultToGrid = info._defaultToGrid;
            this._hasBuiltInGrid = info._hasBuiltInGrid;
            this._tSql = info._tSql;

            // Unlike the copy constructor, this re-derives the type after copying instead of
            // keeping the copied value.
            UpdateDataType();
        }

        /// <summary>
        /// With the provider cleared the type becomes None, unless a built-in grid is the default.
        /// The connection string, table and grid are left as they are.
        /// </summary>
        public void Clear()
        {
            _dataProvider = string.Empty;
            UpdateDataType();
        }

        public DataInfo Clone()
        {
            return new DataInfo(this);
        }

        public string GenerateXMLDocument()
        {
            try
            {
                DataSet ds = new DataSet();
                // The table is written through a DataSet and removed again afterward. A table can
                // belong to only one DataSet, so removing it lets the built-in table be added to
                // another one later.
                ds.Tables.Add(_builtInDocument);

                System.IO.StringWriter writer = new System.IO.StringWriter();
                ds.WriteXml(writer);
                ds.Tables.Remove(_builtInDocument);
                ds.Dispose();
                
                string content = writer.ToString();
                writer.Close();
                return content;
            }
            catch (Exception e)
            {
                // Any failure, including a null built-in table, is logged and yields an empty
                // string rather than an exception.
                LogProvider.LogError(ComponentName, "GenerateXMLDocument", e.ToString());
                return string.Empty;
            }
        }

        /// <summary>
        /// Two bindings are equal when they name the same provider and the same table, with null
        /// and empty counting as the same; range, SQL, type and grid are ignored. Reading
        /// info.DataProvider may first derive that object's DataType.
        /// </summary>
        public override bool Equals(Object obj)
        {
            DataInfo info = obj as DataInfo;
            if (info == null)
            {
                return false;
            }
            else
            {
                if (string.IsNullOrEmpty(info.DataProvider))
                {
                    return string.IsNullOrEmpty(_dataProvider);
                }
                else
                {
                    return info.DataProvider.Equals(_dataProvider) && (string.IsNullOrEmpty(info.DataTable)? string.IsNullOrEmpty(_dataTable): info.DataTable.Equals(_dataTable));
                }
            }            
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion

        #region IExtensibleDataObject Members

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get { return _extensionDataObject; }
            set { _extensionDataObject = value; }
        }

        #endregion

        #region INotifyPropertyChanged implementation

        /// <summary>
        /// The backing delegate is excluded from serialization, so subscribers are not serialized
        /// along with the binding.
        /// </summary>
        [NonSerialized()]
        private PropertyChangedEventHandler _propertyChangedHandlers;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChangedHandlers += value; }
            remove { _propertyChangedHandlers -= value; }
        }

        private void OnPropertyChanged(string propertyName)
        {
            // Copied to a local so that a handler removed on another thread between the check and
            // the call cannot cause a null invocation.
            PropertyChangedEventHandler pch = _propertyChangedHandlers;
            if (pch != null)
                pch( this, new PropertyChangedEventArgs( propertyName ) );
        }

        #endregion
    }
}
