using System.IO;

namespace Telerik.TestStudio.BaseUI.Base
{
    /// <summary>
    /// Checks of the names the user gives files (tests, folders and other project items).
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// Whether a name (with its extension) can be a file's name: its name part is not blank and it has none of
        /// the characters that file names may not hold.
        /// </summary>
        public static bool IsValidFileName(string fileName, out string error)
        {
            error = null;
            if (string.IsNullOrWhiteSpace(Path.GetFileNameWithoutExtension(fileName ?? string.Empty)))
            {
                error = "Please specify a name.";
                return false;
            }
            if (fileName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                error = string.Format("The name '{0}' holds characters that a file name may not hold.", fileName);
                return false;
            }
            return true;
        }
    }
}
