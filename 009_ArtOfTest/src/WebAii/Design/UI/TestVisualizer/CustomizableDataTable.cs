/*
 * Provides a DataTable that can be built with generated column names, loaded from an XML file or
 * stream, or deserialized, and then resized by column and row counts. When a removal or rename
 * method finds a bad argument in its own checks, it leaves the table unchanged and stores a
 * message in ErrorMessage instead of throwing. The ErrorMessage setter raises PropertyChanged, so
 * a bound view can show the message. XML loading reads the schema in one pass and the data in a
 * second pass, with DTD processing prohibited and no resolver.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml;

namespace ArtOfTest.WebAii.Design.UI.TestVisualizer
{
    [Serializable]
    class CustomizableDataTable : DataTable, INotifyPropertyChanged, ISerializable
    {
        #region Private Fields
        /// <summary>
        /// Generated names are this prefix plus a 1-based position, for example Col1 and Col2.
        /// </summary>
        private const string COLUMN_PREFIX_NAME = "Col";
        /// <summary>
        /// The methods below only overwrite this message and never clear it, so a successful call
        /// leaves the previous message in place.
        /// </summary>
        private string _errorMessage = string.Empty;
        #endregion Private Fields

        #region Constructors
        /// <summary>
        /// This is the deserialization constructor that binary serialization calls through
        /// ISerializable.
        /// </summary>
        public CustomizableDataTable(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // To overcome this Framework 2.0 bug: http://support.microsoft.com/default.aspx/kb/949363
            this.RemotingFormat = SerializationFormat.Binary;
        }

        public CustomizableDataTable(int columns, int rows)
            : base("WebAiiBuiltinData")
        {
            // Columns are added before rows, so each new row gets a slot for every generated
            // column.
            AddColumns(columns);
            AddRows(rows);
        }

        /// <summary>
        /// Opens the file twice, once for the schema and once for the data. Each reader is disposed
        /// after its pass, which closes the file.
        /// </summary>
        public CustomizableDataTable(string path)
        {
            // Just read the schema:
            using (XmlReader schemaReader = CreateSafeReader(new XmlTextReader(path)))
            {
                this.ReadXmlSchema(schemaReader);
            }
            using (XmlReader dataReader = CreateSafeReader(new XmlTextReader(path)))
            {
                this.ReadXml(dataReader);
            }
        }

        /// <summary>
        /// Both readers read the same stream; a seekable stream is rewound to its starting position
        /// before the data pass.
        /// Neither reader is disposed, so the stream stays open for the caller.
        /// </summary>
        public CustomizableDataTable(Stream stream)
        {
            // The start position is only remembered for a seekable stream. For a non-seekable
            // stream, the data pass begins wherever the schema reader left the stream.
            long startPosition = stream.CanSeek ? stream.Position : 0;
            // Just read the schema:
            this.ReadXmlSchema(CreateSafeReader(new XmlTextReader(stream)));
            if (stream.CanSeek)
            {
                stream.Position = startPosition;
            }
            this.ReadXml(CreateSafeReader(new XmlTextReader(stream)));
        }

        public CustomizableDataTable()
        {
        }
        #endregion Constructors

        #region Public Methods
        public void AddColumns(int count)
        {
            int currentColumnCount = Columns.Count;
            // Numbering continues from the current count. For example, with 3 columns,
            // AddColumns(2) tries Col4 and Col5.
            for (int i = currentColumnCount; i < currentColumnCount + count; i++)
            {
                string newColumnName = COLUMN_PREFIX_NAME + (i + 1).ToString();

                #region Make sure there are no duplicate column names
                // Underscores are appended until the name is free. For example, if a renamed
                // column already holds Col4, the new name becomes Col4_, and then Col4__ if that
                // is taken too.
                while (Columns.Contains(newColumnName))
                {
                    newColumnName += "_";
                }
                #endregion Make sure there are no duplicate column names

                DataColumn newColumn = new DataColumn(newColumnName);
                this.Columns.Add(newColumn);
            }
        }

        public void AddRows(int count)
        {
            for (int i = 0; i < count; i++)
            {
                // NewRow builds a row with this table's schema. It must be added to Rows to become
                // part of the table.
                DataRow newRow = NewRow();
                Rows.Add(newRow);
            }
        }

        /// <summary>
        /// Removes the given number of columns starting at the given index
        /// </summary>
        /// <param name="startIndex"></param>
        /// <param name="count"></param>
        public void RemoveColumns(int startIndex, int count)
        {
            // Only the upper bound is checked. For example, with 5 columns, startIndex 3 and count
            // 2 pass the check (5 >= 5).
            if (Columns.Count >= startIndex + count )
            {
                // Removing from the highest index down keeps the lower indexes that are still to
                // be removed in place. In the example above, index 4 is removed and then index 3.
                for (int i = startIndex + count - 1; i >= startIndex; i--)
                {
                    Columns.RemoveAt(i);
                }
            }
            else
            {
                ErrorMessage = string.Format("Start index '{0}' or count '{1}' is out of bound of the number of columns currently in table", startIndex, count);
            }
        }

        /// <summary>
        /// Removes the last x number of columns
        /// </summary>
        /// <param name="count"></param>
        public void RemoveColumns(int count)
        {
            // For example, 5 columns and RemoveColumns(2) remove indexes 3 and 4.
            if (Columns.Count < count)
            {
                ErrorMessage = string.Format("There are less columns that the desired number of columns to be removed '{0}'", count);
                return;
            }

            RemoveColumns(Columns.Count - count, count);
        }

        /// <summary>
        /// Remove by column name.
        /// </summary>
        /// <param name="columnName"></param>
        public void RemoveColumn(string columnName)
        {
            if (Columns.Contains(columnName))
            {
                Columns.Remove(columnName);
            }
            else
            {
                ErrorMessage = string.Format("Column name '{0}' does not exist in the table", columnName);
            }
        }

        public void RemoveRows(int count)
        {
            if (count > Rows.Count)
            {
                ErrorMessage = string.Format("Not enough rows in the datatable. Asked to be deleted '{0}', datatable has '{1}' rows", count, Rows.Count);
                return;
            }

            // Rows are removed from the end backwards. For example, 10 rows and a count of 3
            // remove indexes 9, 8 and 7, and a count of zero removes nothing.
            int startIndex = Rows.Count - count;
            for (int i = Rows.Count - 1; i >= startIndex; i--)
            {
                Rows.RemoveAt(i);
            }
        }

        public void RenameColumn(string oldName, string newName)
        {
            if (Columns.Contains(oldName))
            {
                // DataColumn throws DuplicateNameException if newName is already used by another
                // column.
                Columns[oldName].ColumnName = newName;
            }
            else
            {
                ErrorMessage = string.Format("Data table does not contain column '{0}'", oldName);
            }
        }
        #endregion Public Methods


        #region Public Properties
        /// <summary>
        /// Gets or sets the last error encountered.
        /// </summary>
        /// <value>The error message.</value>
        public string ErrorMessage 
        {
            get { return _errorMessage; }
            set 
            { 
                _errorMessage = value;
                this.OnPropertyChangedEvent("ErrorMessage");
            }
        }
        #endregion Public Properties

        #region Infra-structure related
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChangedEvent( string propertyName )
        {
            // Handlers are called only when at least one is attached.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// The explicit ISerializable method adds nothing of its own; the base DataTable writes all
        /// table state. As a result, _errorMessage is not carried across serialization.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        private static XmlReader CreateSafeReader(XmlTextReader reader)
        {
            // With Prohibit, a document containing a DTD makes the reader throw XmlException. The
            // null resolver stops external resources from being fetched.
            reader.DtdProcessing = DtdProcessing.Prohibit;
            reader.XmlResolver = null;
            return reader;
        }
        #endregion Infra-structure related
    }
}
