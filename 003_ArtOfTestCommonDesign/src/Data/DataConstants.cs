/*
 * Shared string constants for the data layer: OLE DB connection-string and query templates filled
 * in with string.Format, and the lowercase file extensions used to pick a data source kind.
 */
namespace ArtOfTest.Common.Design.Data
{
    internal class DataConstants
    {
        /// <summary>
        /// {0} is the table name; for the text driver that is the CSV file name.
        /// </summary>
        public const string GETDATA_CMD = "select * from [{0}]";
        public const string CSV_CONNECTION = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"{0}\";Persist Security Info=False;Extended Properties='{1}'";
        public const string CVS_DEFAULT_EXTPROP = "text;HDR=Yes;FMT=Delimited";
        public const string EXCEL_CONNECTION = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"{0}\";Extended Properties=\"Excel 8.0;HDR=YES;\"";
        public const string EXCEL07_CONNECTION = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=\"{0}\";Extended Properties=\"Excel 12.0;HDR=YES;\"";
        public const string VS_DATADIR = "|DataDirectory|";
        public const string CSV   = ".csv";
        public const string EXCEL = ".xls";
        public const string EXCEL2 = ".xlsx";
        public const string XML = ".xml";
        public const string DB    = ".dbsrc";
        public const string WS    = ".wssrc";
    }
}
