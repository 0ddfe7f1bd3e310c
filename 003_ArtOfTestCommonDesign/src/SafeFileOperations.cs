/*
 * Wraps common file-system calls and bitmap saving so that an exception inside any of these
 * methods is caught and turned into a false or empty-string result instead of propagating. Most
 * failures are shown to the user in an error dialog through MessageBoxes. CreateFolder and
 * DeleteFile also report the exception to the error trace first, and DeleteFile shows the dialog
 * only when promptOnError is set. Callers are expected to check the returned value rather than
 * catch exceptions themselves.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

using ArtOfTest.Common.Design.UI;

namespace ArtOfTest.Common.Design
{
    /// <summary>
    /// Summary description for SafeFileOperations.
    /// </summary>
    internal static class SafeFileOperations
    {
        #region File System Functions

        public static bool CopyFile(string source, string destination)
        {
            try
            {
                // Overwrite is false, so an existing destination makes the copy fail; that failure
                // reaches the dialog and the method returns false.
                File.Copy(source, destination, false);
                return true;
            }
            catch (Exception ex)
            {
                MessageBoxes.ShowErrorDialog(
                    string.Format("Unable to copy file '{0}' to '{1}'. Error:\r\n{2}", source, destination, ex.ToString()), MessageBoxButtons.OK);
                return false;
            }
        }

        public static bool CreateFolder(string folder)
        {
            try
            {
                Directory.CreateDirectory(folder);
                return true;
            }
            catch(Exception ex)
            {
                TraceInfo.Error.ReportException(ex, "SafeFileOperations.CreateFolder");
                MessageBoxes.ShowErrorDialog(
                    string.Format("Unable to create folder '{0}'. Error: '{1}'", folder, ex.Message), MessageBoxButtons.OK);
                return false;
            }
        }

        public static string ReadFileContent(string filePath)
        {
            try
            {
                // The whole file is read into memory at once as text.
                return File.ReadAllText(filePath);
            }
            catch (Exception ex)
            {
                MessageBoxes.ShowErrorDialog(
                    string.Format("Unable to read file '{0}'.  Error:\r\n{1}", filePath, ex.ToString()), MessageBoxButtons.OK);
                // An empty string is also what a successfully read empty file returns, so callers
                // cannot tell the two cases apart from the result alone.
                return string.Empty;
            }
        }

        public static bool CreateOrUpdateFile(string content, string filePath)
        {
            try
            {
                // File.CreateText creates the file or truncates an existing one. The using block
                // disposes the writer, which flushes the content before true is returned.
                using (StreamWriter writer = File.CreateText(filePath))
                {
                    writer.Write(content);
                }

                return true;
            }
            catch (Exception ex)
            {
                MessageBoxes.ShowErrorDialog(
                    string.Format("Unable to create file '{0}'.  Error:\r\n{1}", filePath, ex.ToString()), MessageBoxButtons.OK);
                return false;
            }
        }

        public static bool DeleteFile(string path, bool promptOnError)
        {
            try
            {
                // A path that does not exist counts as success: nothing is deleted and true is
                // returned.
                if(File.Exists(path))
                {
                    File.Delete(path);
                }
                
                return true;
            }
            catch (Exception ex)
            {   
                TraceInfo.Error.ReportException(ex, "SafeFileOperations.DeleteFile");
                // With promptOnError false, a failure is only traced and signalled by the false
                // return, with no dialog.
                if (promptOnError)
                {
                    MessageBoxes.ShowErrorDialog(
                        string.Format("Unable to delete file '{0}'.  Error:\r\n{1}", path, ex.ToString()), MessageBoxButtons.OK);
                }

                return false;
            }
        }

        #endregion

        #region Image Functions

        public static bool SaveBitmapToDisk(Bitmap image, string path, bool overwriteIfExists, ImageFormat format)
        {
            try
            {
                // When the file already exists and overwriteIfExists is false, the method returns
                // true without saving, so true does not always mean this image was written.
                if(File.Exists(path))
                {
                    if(overwriteIfExists)
                    {
                        // The old file is removed first, so if image.Save then fails, the old file
                        // is already gone.
                        File.Delete(path);
                    }
                    else
                    {
                        return true;
                    }
                }

                image.Save(path, format);

                return true;
            }
            catch (Exception ex)
            {
                MessageBoxes.ShowErrorDialog(
                    string.Format("Unable to create file '{0}'.  Error:\r\n{1}", path, ex.ToString()), MessageBoxButtons.OK);
                return false;
            }
        }

        #endregion

    }
}
