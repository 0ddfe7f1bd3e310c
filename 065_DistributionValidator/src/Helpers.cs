namespace DistributionValidator
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.IO;

    #endregion

    /// <summary>
    /// Holds some common methods.
    /// </summary>
    public static class Helpers
    {
        #region Public Methods

        /// <summary>
        /// Concantenates elements of a specified enumerable collenction of strings into a single string.
        /// </summary>
        /// <param name="directories">An enumerable collection of directory names.</param>
        /// <returns>A string in the form of [DirectoryName_01]\[DirectoryName_N>].</returns>
        public static string CreateRelativePath(IEnumerable<string> directories)
        {
            // Example: ["Bin", "x64"] gives "Bin\x64" on Windows; an empty list gives an empty
            // string.
            return string.Join(Path.DirectorySeparatorChar.ToString(), directories);
        }

        /// <summary>
        /// Returns the last lexical string from a path.
        /// </summary>
        /// <param name="path">The path to retreive the last string of.
        /// This may be an actual path to a file or a directory, or may just be part of a path.
        /// All trailing directory and alt directory separator characters are removed prior to operation.</param>
        /// <returns>String that conforms to [\]DirectoryName or [\]FileWithExt. Returns empty string if path is empty.</returns>
        public static string GetLastStringFromPath(string path)
        {
            // Trailing separators are removed first so a directory path like "C:\Out\Bin\" yields
            // "Bin" rather than an empty name.
            string pathWithoutDirTrailing = path.TrimEnd(Path.DirectorySeparatorChar);
            string pathWithoutAltDirTrailing = pathWithoutDirTrailing.TrimEnd(Path.AltDirectorySeparatorChar);
            return Path.GetFileName(pathWithoutAltDirTrailing);
        }

        /// <summary>
        /// Converts DiffType Character representation from DiffType to char.
        /// </summary>
        /// <param name="diffType">Distribution item's difference type (Added, Removed, None).</param>
        /// <returns>Character that conforms to DiffType. '+' on Added, '-' on Removed, '!' otherwise.</returns>
        public static char GetDiffTypeCharacter(DiffType diffType)
        {
            if (diffType == DiffType.Added)
            {
                return '+';
            }

            if (diffType == DiffType.Removed)
            {
                return '-';
            }

            return '!';
        }

        /// <summary>
        /// Writes a collection of error items to a text file.
        /// </summary>
        /// <param name="path">File path to be written to.</param>
        /// <param name="errorItems">Collection of error items.</param>
        public static void WriteErrorItemsToFile(string path, IEnumerable<ErrorItem> errorItems)
        {
            using (var writer = new StreamWriter(path))
            {
                foreach (var errorItem in errorItems)
                {
                    // Each line is the item's ToString form, such as "- Bin\app.dll".
                    writer.WriteLine(errorItem);
                }
            }
        }

        #endregion
    }
}
