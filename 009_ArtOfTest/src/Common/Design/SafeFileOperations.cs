/*
 * Wraps common file and folder operations so that a failure becomes a false or empty result,
 * usually with an error dialog, instead of an exception. Every method except
 * RemoveReadOnlyAttribute catches any exception from its body; CreateFolder and DeleteFile also
 * report it to trace. The methods share no state, so they can be called in any order.
 */
using System;
using System.IO;

namespace ArtOfTest.Common.Design
{
    internal static class SafeFileOperations
    {
        public static bool CopyFile(string source, string destination)
        {
            try
            {
                // Passing false for overwrite makes an existing destination throw, so the method
                // shows the dialog and returns false rather than replacing it.
                File.Copy(source, destination, false);
                return true;
            }
            catch (Exception ex)
            {
                UI.MessageBoxes.ShowErrorDialog(string.Format("Unable to copy file '{0}' to '{1}'. Error:\r\n{2}", source, destination, ex.ToString()), System.Windows.Forms.MessageBoxButtons.OK);
                return false;
            }
        }

        public static bool CreateFolder(ref string folder)
        {
            string backupFolder = folder;
            try
            {
                DirectoryInfo newFolder = Directory.CreateDirectory(folder);
                // On success the ref argument is replaced with the absolute path, so a relative
                // "logs" comes back as a full path under the current directory.
                folder = newFolder.FullName;
                return true;
            }
            catch (Exception e)
            {
                TraceInfo.TestStudio.ReportException(e, "SafeFileOperations.CreateFolder");
                // The dialog shows only the exception message, not its full text, and uses the
                // path as the caller passed it.
                UI.MessageBoxes.ShowErrorDialog(string.Format("Unable to create folder '{0}'. Error: '{1}'", backupFolder, e.Message), System.Windows.Forms.MessageBoxButtons.OK);
                return false;
            }
        }

        public static string ReadFileContent(string filePath)
        {
            try
            {
                return File.ReadAllText(filePath);
            }
            catch (Exception ex)
            {
                UI.MessageBoxes.ShowErrorDialog(string.Format("Unable to read file '{0}'.  Error:\r\n{1}", filePath, ex.ToString()), System.Windows.Forms.MessageBoxButtons.OK);
                // An empty string is returned on failure, so callers cannot tell a failed read
                // from an empty file.
                return string.Empty;
            }
        }

        public static bool CreateOrUpdateFile(string content, string filePath)
        {
            try
            {
                // CreateText truncates any existing file and writes UTF-8; the using block closes
                // it before true is returned.
                using(StreamWriter fw = System.IO.File.CreateText(filePath))
                {
                    fw.Write(content);
                }

                return true;
            }
            catch (Exception ex)
            {
                UI.MessageBoxes.ShowErrorDialog(string.Format("Unable to create file '{0}'.  Error:\r\n{1}", filePath, ex.ToString()), System.Windows.Forms.MessageBoxButtons.OK);
                return false;
            }
        }

        public static bool DeleteFile(string path, bool promptOnError)
        {
            try
            {
                // A missing file is treated as success, so true means the file is absent
                // afterwards.
                if(System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }

                return true;
            }
            catch(Exception ex)
            {
                // The trace report happens even when promptOnError is false, so failures are never
                // silent.
                TraceInfo.TestStudio.ReportException(ex, "SafeFileOperations.DeleteFile");
                if(promptOnError)
                {
                    UI.MessageBoxes.ShowErrorDialog(string.Format("Unable to delete file '{0}'.  Error:\r\n{1}", path, ex.ToString()), System.Windows.Forms.MessageBoxButtons.OK);
                }
                return false;
            }
        }

        /// <summary>
        /// Clears the read-only flag of each of the files that exists and has it.
        /// </summary>
        public static void RemoveReadOnlyAttribute(string[] paths)
        {
            // Nothing here is caught, so a null array or an attribute error propagates to the
            // caller and stops the loop at that path.
            foreach (string path in paths)
            {
                if (File.Exists(path))
                {
                    FileAttributes attributes = File.GetAttributes(path);
                    if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        // Only the ReadOnly bit is cleared; the file's other attributes are kept.
                        File.SetAttributes(path, attributes & ~FileAttributes.ReadOnly);
                    }
                }
            }
        }

        public static bool SaveBitmapToDisk(System.Drawing.Bitmap image, string path, bool overwriteIfExists, System.Drawing.Imaging.ImageFormat format)
        {
            try
            {
                if(File.Exists(path))
                {
                    // When overwriting is off, an existing file is left as is and true is
                    // returned, so true does not mean this image was written.
                    if (overwriteIfExists)
                        File.Delete(path);
                    else
                        return true;
                }

                image.Save(path, format);
                
                return true;
            }
            catch(Exception ex)
            {
                UI.MessageBoxes.ShowErrorDialog(string.Format("Unable to create file '{0}'.  Error:\r\n{1}", path, ex.ToString()), System.Windows.Forms.MessageBoxButtons.OK);
                return false;
            }
        }
    }
}
