/*
 * Editable DataTable behind a built-in data grid. It can be created empty, with a given number of
 * generated columns and blank rows, from an XML file or stream holding schema then data, or by
 * binary deserialization. Grow and shrink operations work on the end of the table. They do not
 * throw on bad counts or names; instead they set ErrorMessage, which raises PropertyChanged so a
 * bound view can show the message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace ArtOfTest.Common.Design.Data
{
    [Serializable]
    public class CustomizableDataTable : DataTable, INotifyPropertyChanged, ISerializable
    {
        private const string COLUMN_PREFIX_NAME = "Col";

        private string _errorMessage = string.Empty;

        /// <summary>
        /// Deserialization constructor; after the base restores the table it is switched to binary
        /// remoting format, so later serialization of the table uses binary rather than XML.
        /// </summary>
        public CustomizableDataTable( SerializationInfo info, StreamingContext context ) 
            : base (info, context)
        {
            this.RemotingFormat = SerializationFormat.Binary;
        }
        
        #region Constructors

        public CustomizableDataTable(int columns, int rows) : base("WebAiiBuiltinData")
        {
            this.AddColumns(columns);
            this.AddRows(rows);
        }

        /// <summary>
        /// The file is read twice: first for the schema, so column types are known, then for the
        /// rows.
        /// </summary>
        public CustomizableDataTable(string path)
        {
            ReadXmlSchema(path);
            ReadXml(path);
        }

        public CustomizableDataTable(System.IO.Stream stream)
        {
            // Schema and rows come from the same stream. A seekable stream is rewound to where the
            // schema began before the rows are read; a non-seekable one carries on from where the
            // schema read stopped.
            long start = stream.CanSeek ? stream.Position : 0;
            ReadXmlSchema(stream);
            if (stream.CanSeek)
                stream.Position = start;
            ReadXml(stream);
        }

        public CustomizableDataTable()
        {
        }
        #endregion

        #region public methods
        public void AddColumns(int count)
        {
            // New columns are numbered one-based after the existing ones: with 2 columns present,
            // AddColumns(2) adds Col3 and Col4.
            int startCol = this.Columns.Count;
            for(int i = startCol; i < startCol+count; i++)
            {
                string colName = COLUMN_PREFIX_NAME + (i + 1).ToString();
                // A taken name gets underscores appended until it is unique. For example, if a
                // renamed column is already called Col3, the new column becomes Col3_.
                while(Columns.Contains(colName))
                    colName += "_";
                DataColumn col = new DataColumn(colName);
                this.Columns.Add(col);
            }
        }

        public void AddRows(int count)
        {
            // Rows are appended with no values set.
            for(int i = 0; i < count; i++)
            {
                DataRow row = this.NewRow();
                this.Rows.Add(row);
            }
        }

        public void RemoveColumns(int startIndex, int count)
        {
            // Acts only when the range lies within the table. It removes from the last index
            // backward so the indices still to remove do not shift.
            if (this.Columns.Count >= startIndex + count)
            {
                for (int i = startIndex + count - 1; i >= startIndex; i--)
                {
                    this.Columns.RemoveAt(i);
                }
            }
            else
            {
                this.ErrorMessage = string.Format("Start index '{0}' or count '{1}' is out of bound of the number of columns currently in table", startIndex, count);
            }
        }

        public void RemoveColumns(int count)
        {
            if (this.Columns.Count < count)
            {
                this.ErrorMessage = string.Format("There are less columns that the desired number of columns to be removed '{0}'", count);
            }
            else
            {
                // Removes the last count columns: with 5 columns, RemoveColumns(2) calls
                // RemoveColumns(3, 2), which drops index 4 and then index 3.
                RemoveColumns(this.Columns.Count - (count), count);
            }
        }

        public void RemoveColumn(string columnName)
        {
            if (this.Columns.Contains(columnName))
            {
                this.Columns.Remove(columnName);
            }
            else
            {
                this.ErrorMessage = string.Format("Column name '{0}' does not exist in the table", columnName);
            }
        }

        public void RemoveRows(int count)
        {
            if (count > this.Rows.Count)
            {
                this.ErrorMessage = string.Format("Not enough rows in the datatable. Asked to be deleted '{0}', datatable has '{1}' rows", count, this.Rows.Count);
            }
            else
            {
                // Rows are dropped from the end: with 10 rows and count 3, indices 9, 8 and 7 are
                // removed.
                int startPoint = this.Rows.Count - count;
                for (int i = this.Rows.Count - 1; i >= startPoint; i--)
                {
                    this.Rows.RemoveAt(i);
                }
            }
        }

        public void RenameColumn(string oldName, string newName)
        {
            if (Columns.Contains(oldName))
            {
                // Only the name changes; the column keeps its position and data.
                Columns[oldName].ColumnName = newName;
            }
            else
            {
                ErrorMessage = string.Format("Data table does not contain column '{0}'", oldName);
            }
        }
        #endregion

        #region Properties
        public string ErrorMessage
        {
            get
            {
                return _errorMessage;
            }
            set
            {
                _errorMessage = value;
                OnPropertyChangedEvent("ErrorMessage");
            }
        }


        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChangedEvent(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        /// <summary>
        /// Explicit ISerializable implementation that defers to DataTable's own serialization,
        /// pairing with the deserialization constructor above.
        /// </summary>
        void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
        {
            base.GetObjectData( info, context );
        }
    }
}
