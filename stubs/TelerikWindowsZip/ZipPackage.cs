// Stands in for Telerik.Windows.Zip.ZipPackage (the zip library of the WPF control suite, not to be had here):
// a new zip file, files added under entry names, closed when done; written through System.IO.Compression.
using System.IO;
using System.IO.Compression;

namespace Telerik.Windows.Zip
{
    public class ZipPackage
    {
        private readonly Stream _stream;
        private readonly ZipArchive _archive;

        private ZipPackage(Stream stream)
        {
            _stream = stream;
            _archive = new ZipArchive(stream, ZipArchiveMode.Create, true);
        }

        /// <summary>
        /// A new, empty zip file (an existing one is replaced).
        /// </summary>
        public static ZipPackage CreateFile(string fileName)
        {
            return new ZipPackage(File.Create(fileName));
        }

        /// <summary>
        /// Adds the file under the entry name (a relative path; backslashes become the zip's slashes).
        /// </summary>
        public void Add(string fileName, string fileNameInZip)
        {
            _archive.CreateEntryFromFile(fileName, fileNameInZip.Replace('\\', '/'));
        }

        /// <summary>
        /// Writes the zip's directory; closeStream also closes the file.
        /// </summary>
        public void Close(bool closeStream)
        {
            _archive.Dispose();
            if (closeStream)
            {
                _stream.Dispose();
            }
        }
    }
}
