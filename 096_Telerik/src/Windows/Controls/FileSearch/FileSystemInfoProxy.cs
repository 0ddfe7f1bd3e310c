/*
 * Exposes a FileInfo or DirectoryInfo as a property provider by reflecting over its runtime type,
 * so property names and values come from whichever of the two was wrapped.
 */
namespace Telerik.Windows.Controls.FileSearch
{
    #region References

    using System.Collections.Generic;
    using System.IO;
    using System.Linq;


    #endregion //End of References

    public class FileSystemInfoProxy : IPropertyValueProvider
    {
        private FileSystemInfo fileInfo;

        public FileSystemInfoProxy(FileSystemInfo fileInfo)
        {
            this.fileInfo = fileInfo;
        }

        public FileSystemInfo FileInfo
        {
            get
            {
                return this.fileInfo;
            }
        }

        public IEnumerable<string> GetPropertyNames()
        {
            // Lists every public property of the runtime type, so a wrapped FileInfo reports
            // Length while a DirectoryInfo does not.
            return this.fileInfo.GetType().GetMembers().Where(x=>x.MemberType == System.Reflection.MemberTypes.Property).Select(x=>x.Name);
        }

        /// <summary>
        /// An unknown name or a null wrapped object both return null.
        /// </summary>
        public object GetPropertyValue(string propertyName)
        {
            if (fileInfo != null)
            {
                System.Reflection.PropertyInfo pi = fileInfo.GetType().GetProperty(propertyName);
                if (pi != null)
                {
                    return pi.GetValue(fileInfo, null);
                }
            }
            return null;
        }
    }
}
