/*
 * A placeholder data-source entry for a data-source list. Its DataSourceName always returns
 * SELECTDATASOURCE, and it is built with an empty string for the base constructor. Every other
 * override throws NotSupportedException, so callers must recognise this entry and skip it before
 * asking for data, counts, tables or type.
 */
using System;
using System.Data;
using ArtOfTest.Common.Design.Data;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// This class is used as a non clickable header item in the Data source combo box,
    /// It will always display 'Select DataSource'
    /// </summary>
    class HeaderDataSourceItem : DataSourceItem
    {
        #region Constants

        /// <summary>
        /// The field is static and not readonly. DataSourceName returns its current value, so
        /// assigning the field changes the header text of every instance.
        /// </summary>
        public static string SELECTDATASOURCE = "Select DataSource";

        #endregion

        #region Properties

        public override string DataSourceName
        {
            get
            {
                return SELECTDATASOURCE;
            }
        }

        #endregion

        #region Constructors

        public HeaderDataSourceItem()
            : base(string.Empty)
        { }

        #endregion

        #region Methods
       
        protected override DataTable GetDataUnfiltered(DataInfo testBindingInfo)
        {
            throw new NotSupportedException();
        }

        public override long GetDataCount(DataInfo testBindingInfo)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Overrides

        public override TestDataType DataType
        {
            get { throw new NotSupportedException(); }
        }

        public override string[] GetTablesList()
        {
            throw new NotSupportedException();
        }

        public override bool IsMultiTableSource
        {
            get { throw new NotSupportedException(); }
        }

        #endregion
    }
}
