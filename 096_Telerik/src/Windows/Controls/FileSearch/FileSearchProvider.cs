/*
 * Builds Windows Search SQL queries over the system index and turns each returned row, or each
 * path found by the file-system fallback, into a property provider for the base class. The SELECT
 * column order is fixed because row conversion reads the columns by position. Both query values
 * have their single quotes doubled before they are placed inside quoted literals.
 */
namespace Telerik.Windows.Controls.FileSearch
{
    #region References

    using System;
    using System.Data.OleDb;
    using System.IO;
    using System.Text;

    #endregion //End of References

    public sealed class FileSearchProvider : FileSearchProviderBase
    {
        public FileSearchProvider(SearchSettings settings)
            : base(settings)
        {
        }

        public FileSearchProvider()
            : base(new SearchSettings())
        {
        }

        /// <summary>
        /// A folder search selects only directories under the scope whose URL contains the pattern.
        /// Otherwise a pattern starting with "*." becomes an extension match: "*.txt" gives LIKE
        /// '%txt%', which also matches extensions such as "txt2". Any other pattern searches full
        /// text or the URL, and because AND binds tighter than OR, each branch keeps its own scope.
        /// </summary>
        protected override string GetSearchQuery(string pattern, string dirPath)
        {
            pattern = EscapeQueryValue(pattern);
            dirPath = EscapeQueryValue(dirPath);

            string initialQuery =
                "SELECT System.ItemName, System.ItemUrl, System.DateModified, " +
                "System.ItemTypeText, System.ItemType, System.Size, System.FileExtension, System.ItemFolderPathDisplayNarrow FROM SystemIndex ";

            string queryPart;

            if (this.SearchSettings.IsFolderSearch)
            {
                queryPart = String.Format("WHERE scope = 'file:{0}' and System.ItemType = 'Directory' and CONTAINS(System.ItemUrl, '{1}')", dirPath, pattern);
                return initialQuery + queryPart;
            }

            string rangedQuery = String.Format("WHERE scope = 'file:{0}' and FREETEXT('{1}') OR ", dirPath, pattern)
                + String.Format("scope = 'file:{0}' and CONTAINS(System.ItemUrl, '{1}')", dirPath, pattern);

            var containsExtension = pattern.StartsWith("*.");
            var extension = containsExtension ? pattern.Substring(2) : String.Empty;

            string restrictedQuery = String.Format("WHERE scope = 'file:{0}' and System.FileExtension LIKE '%{1}%'", dirPath, extension);

            var query = initialQuery + (containsExtension ? restrictedQuery : rangedQuery);
            return query;
        }

        protected override IPropertyValueProvider GetPropertyValueProvider(OleDbDataReader oleDbReader)
        {
            var dynamicRecord = new DynamicFileInfoProxy();
            // Ordinals follow the SELECT list: 0 name, 1 URL, 2 modified date, 3 type text, 4
            // type, 5 size, 7 folder path; column 6 is not read.
            dynamicRecord["Name"] = oleDbReader.GetString(0);
            
            var fileUrl = oleDbReader.GetString(1);
            // When the URL starts with "file:" that prefix is cut, so "file:C:\a.txt" becomes
            // "C:\a.txt".
            dynamicRecord["FullName"] = fileUrl.StartsWith("file:") ? fileUrl.Substring(5) : fileUrl;
            
            dynamicRecord["LastModified"] = oleDbReader.GetDateTime(2);
            dynamicRecord["TypeText"] = oleDbReader.GetString(3);
            dynamicRecord["FolderPathDisplayNarrow"] = oleDbReader.GetString(7);

            var type = oleDbReader.GetString(4);
            dynamicRecord["Type"] = type;

            // Directories get no Size entry, so reading Size on them returns null. For files the
            // raw size is divided by 1000, so 2500 becomes 2.5.
            if (type != "Directory")
            {
                var size = ((double)(decimal)oleDbReader.GetDecimal(5)/1000);
                dynamicRecord["Size"] = size;
            }

            return dynamicRecord;
        }

        protected override IPropertyValueProvider GetPropertyValueProvider(string pathToFileOrDir)
        {
            // File.GetAttributes works for both files and folders, so one call decides whether to
            // wrap a DirectoryInfo or a FileInfo.
            var fileAttributes = File.GetAttributes(pathToFileOrDir);

            if (fileAttributes.HasFlag(FileAttributes.Directory))
            {
                return new FileSystemInfoProxy(new DirectoryInfo(pathToFileOrDir));
            }

            return new FileSystemInfoProxy(new FileInfo(pathToFileOrDir));
        }

        private static string EscapeQueryValue(string value)
        {
            // Doubles each single quote so the value stays inside its quoted literal, e.g. "it's"
            // becomes "it''s"; null passes through unchanged.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
