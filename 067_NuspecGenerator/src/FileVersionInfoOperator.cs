/*
 * Reads a file's version resource once, at construction, and exposes its product name through
 * IFileVersionInfoOperator, which VersionRetriever uses to tell product lines apart.
 */
using System.Diagnostics;

namespace NuspecGenerator
{
    public class FileVersionInfoOperator : IFileVersionInfoOperator
    {
        private readonly FileVersionInfo fileVersionInfo;

        public FileVersionInfoOperator(string assemblyPath)
        {
            this.fileVersionInfo = FileVersionInfo.GetVersionInfo(assemblyPath);
        }

        public string ProductName
        {
            get
            {
                return this.fileVersionInfo.ProductName;
            }
        }
    }


}
