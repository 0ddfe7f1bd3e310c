/*
 * Deletes a path through the Windows shell's SHFileOperation with undo allowed, so the item goes
 * to the Recycle Bin instead of being removed outright. Progress, confirmation and error dialogs
 * are suppressed, and the path is logged only after the call succeeds.
 */
using Telerik.TestingFramework.Wpf;
using Telerik.TestingFramework.Interop.Win32;
using static Telerik.TestingFramework.Interop.InteropUtilities;
using Telerik.TestingFramework.Extensions;
using static ArtOfTest.Common.TraceInfo;

namespace ArtOfTest.WebAii.Design
{
    internal class DefaultDialogInvoker : DialogInvokerBase
    {
        public void ShellDeletePath(string strPath)
        {
            // SHFileOperation reads pFrom as a list of paths separated by nulls and ended by a
            // double null, so the single path has to be terminated that way.
            var structure = new SHFILEOPSTRUCT
            {
                hwnd = USER32.GetActiveWindow(),
                pFrom = JoinDoubleNullTerminated(strPath),
                fFlags = FILEOP_FLAGS.FOF_ALLOWUNDO | FILEOP_FLAGS.FOF_NOCONFIRMATION | FILEOP_FLAGS.FOF_NOCONFIRMMKDIR
                        | FILEOP_FLAGS.FOF_NOERRORUI | FILEOP_FLAGS.FOF_WANTNUKEWARNING
                        | FILEOP_FLAGS.FOF_SILENT,
                wFunc = ShellFileOperationCode.FO_DELETE,
                fAnyOperationsAborted = true
            };

            var result = SHELL32.SHFileOperation(ref structure);

            // Any non-zero return is a failure code, and the exception skips the log line, so the
            // message below appears only on success.
            if (result != 0)
                throw new System.Exception(
                    "shell32.dll!SHFileOperation() returned error code {0}.".FormatWith(result));

            Uncategorized.WriteLine("File sent to Recycle Bin: \"{0}\".", strPath);
        }
    }
}
