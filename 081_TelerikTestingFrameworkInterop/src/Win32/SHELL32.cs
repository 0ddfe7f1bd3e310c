using System;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32.SafeHandles;

namespace Telerik.TestingFramework.Interop.Win32
{
    /// <summary>shell32.dll: the folder browser (SHBrowseForFolder), the path of the item it returns, and the file operations (SHFileOperation).</summary>
    public static class SHELL32
    {
        [DllImport(Constants.ModuleNames.SHELL32, CharSet = CharSet.Unicode, EntryPoint = "SHBrowseForFolderW")]
        public static extern LPITEMIDLIST SHBrowseForFolder(ref BROWSEINFO lpbi);

        [DllImport(Constants.ModuleNames.SHELL32, CharSet = CharSet.Unicode, EntryPoint = "SHGetPathFromIDListW")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SHGetPathFromIDList(LPITEMIDLIST pidl, StringBuilder pszPath);

        /// <summary>Copies, moves, renames or deletes the files of pFrom; 0 on success, else an error code.</summary>
        [DllImport(Constants.ModuleNames.SHELL32, CharSet = CharSet.Unicode, EntryPoint = "SHFileOperationW")]
        public static extern int SHFileOperation(ref SHFILEOPSTRUCT lpFileOp);
    }

    /// <summary>The parameters of SHFileOperation (SHFILEOPSTRUCTW); pFrom and pTo are double-null-terminated lists.</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct SHFILEOPSTRUCT
    {
        public HWND hwnd;
        public ShellFileOperationCode wFunc;
        public string pFrom;
        public string pTo;
        public FILEOP_FLAGS fFlags;
        [MarshalAs(UnmanagedType.Bool)]
        public bool fAnyOperationsAborted;
        public IntPtr hNameMappings;
        public string lpszProgressTitle;
    }

    /// <summary>The FOF_ flags of SHFILEOPSTRUCT.fFlags.</summary>
    [Flags]
    public enum FILEOP_FLAGS : ushort
    {
        FOF_SILENT = 0x0004,
        FOF_NOCONFIRMATION = 0x0010,
        FOF_ALLOWUNDO = 0x0040,
        FOF_NOCONFIRMMKDIR = 0x0200,
        FOF_NOERRORUI = 0x0400,
        FOF_WANTNUKEWARNING = 0x4000,
    }

    /// <summary>
    /// An item id list the shell allocated (PIDL); freed with the COM task allocator. Null is invalid
    /// (SHBrowseForFolder returns it when the user cancels).
    /// </summary>
    public sealed class LPITEMIDLIST : SafeHandleZeroOrMinusOneIsInvalid
    {
        public LPITEMIDLIST() : base(true)
        {
        }

        protected override bool ReleaseHandle()
        {
            Marshal.FreeCoTaskMem(handle);
            return true;
        }
    }

    /// <summary>The parameters of SHBrowseForFolder (BROWSEINFOW).</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct BROWSEINFO
    {
        public HWND hwndOwner;
        public IntPtr pidlRoot;
        public IntPtr pszDisplayName;
        public string lpszTitle;
        public BrowseInfoFlags ulFlags;
        /// <summary>A BFFCALLBACK's function pointer (kept alive by the caller).</summary>
        public UINT_PTR lpfn;
        public INT_PTR lParam;
        public int iImage;
    }

    /// <summary>The folder browser's callback (BFFCALLBACK): lpData is BROWSEINFO.lParam.</summary>
    [UnmanagedFunctionPointer(CallingConvention.Winapi)]
    public delegate int BFFCALLBACK(HWND hwnd, BrowseForFolderMessageId uMsg, INT_PTR lParam, INT_PTR lpData);

    /// <summary>The BIF_ flags of BROWSEINFO.ulFlags.</summary>
    [Flags]
    public enum BrowseInfoFlags : uint
    {
        ReturnOnlyFsDirs = 0x00000001,
        EditBox = 0x00000010,
        NewDialogStyle = 0x00000040,
    }

    /// <summary>The BFFM_ messages the folder browser sends its callback.</summary>
    public enum BrowseForFolderMessageId : uint
    {
        Initialized = 1,
        SelChanged = 2,
        ValidateFailedA = 3,
        ValidateFailedW = 4,
        IUnknown = 5,
    }
}
