using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

// The Win32 functions, callbacks, constants and structures that the ArtOfTest.Common.Win32 classes call.
namespace ArtOfTest.Common.Win32.NativeMethods
{
    public delegate int HookProc(int code, IntPtr wParam, IntPtr lParam);

    public delegate bool EnumWindowsProc(IntPtr hwnd, int lParam);

    /// <summary>
    /// The payload of WM_COPYDATA: a number and a string handed from another process.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct COPYDATASTRUCT
    {
        public IntPtr dwData;
        public int cbData;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string lpData;
    }

    public delegate bool EnumThreadProc(IntPtr hwnd, IntPtr lParam);

    public delegate void WinEventProc(IntPtr hWinEventHook, AccessibleEvents accEvent, IntPtr hwnd, int idObject, int idChild, uint dwEventThread, uint dwmsEventTime);

    /// <summary>
    /// How SendMessageTimeout waits for the window.
    /// </summary>
    [Flags]
    public enum SendMessageTimeoutFlags : uint
    {
        SMTO_ABORTIFHUNG = 0x2
    }

    public enum HookType
    {
        WH_CALLWNDPROC = 4,
        WH_CBT = 5,
        WH_MOUSE = 7,
    }

    public enum AccessibleEvents
    {
        SystemForeground = 0x0003,
        SystemDialogStart = 0x0010,
        Create = 0x8000,
        Destroy = 0x8001,
        Show = 0x8002,
        Foreground = SystemForeground,
        LocationChange = 0x800B,
        ValueChange = 0x800E,
    }

    public enum SetWinEventHookParameter
    {
        WINEVENT_OUTOFCONTEXT = 0,
        WinEventOutofContext = WINEVENT_OUTOFCONTEXT,
        OutofContext = WINEVENT_OUTOFCONTEXT,
    }

    public enum WindowsMessages
    {
        WM_MOVE = 0x0003,
        WM_SIZE = 0x0005,
        WM_ACTIVATE = 0x0006,
        WM_CLOSE = 0x0010,
        WM_SETHOTKEY = 0x0032,
        WM_WINDOWPOSCHANGING = 0x0046,
        WM_WINDOWPOSCHANGED = 0x0047,
        WM_NCCALCSIZE = 0x0083,
        WM_KEYDOWN = 0x0100,
        WM_KEYUP = 0x0101,
        WM_CHAR = 0x0102,
        WM_DEADCHAR = 0x0103,
        WM_SYSKEYDOWN = 0x0104,
        WM_SYSKEYUP = 0x0105,
        WM_SYSCHAR = 0x0106,
        WM_SYSDEADCHAR = 0x0107,
        WM_KEYLAST = 0x0108,
        WM_MOUSEFIRST = 0x0200,
        WM_MOUSEMOVE = 0x0200,
        WM_LBUTTONDOWN = 0x0201,
        WM_LBUTTONUP = 0x0202,
        WM_LBUTTONDBLCLK = 0x0203,
        WM_RBUTTONDOWN = 0x0204,
        WM_RBUTTONUP = 0x0205,
        WM_RBUTTONDBLCLK = 0x0206,
        WM_MBUTTONDOWN = 0x0207,
        WM_MBUTTONUP = 0x0208,
        WM_MBUTTONDBLCLK = 0x0209,
        WM_SIZING = 0x0214,
        WM_MOVING = 0x0216,
        // The mouse messages under the names the recording surface's overlay window uses.
        MOUSEMOVE = WM_MOUSEMOVE,
        LBUTTONDOWN = WM_LBUTTONDOWN,
        LBUTTONUP = WM_LBUTTONUP,
        LBUTTONDBLCLK = WM_LBUTTONDBLCLK,
        RBUTTONDOWN = WM_RBUTTONDOWN,
        RBUTTONUP = WM_RBUTTONUP,
        RBUTTONDBCLK = WM_RBUTTONDBLCLK,
        // The messages the recorder window's hook (009's RecorderNativeWindow) handles; WM_USER + n are its own.
        WM_SETCURSOR = 0x0020,
        WM_NCMOUSEMOVE = 0x00A0,
        WM_SYSCOMMAND = 0x0112,
        WM_NCMOUSELEAVE = 0x02A2,
        WM_MOUSELEAVE = 0x02A3,
        WM_USER = 0x0400,
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public int Width
        {
            get { return Right - Left; }
        }

        public int Height
        {
            get { return Bottom - Top; }
        }
    }

    public static class Kernel32
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr LoadLibrary(string lpFileName);

        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern IntPtr GetProcAddress(IntPtr hModule, string procName);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool FreeLibrary(IntPtr hModule);
    }

    /// <summary>
    /// fusion.dll: the global assembly cache.
    /// </summary>
    public static class Fusion
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct ASSEMBLY_INFO
        {
            public uint cbAssemblyInfo;
            public uint dwAssemblyFlags;
            public ulong uliAssemblySizeInKB;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string pszCurrentAssemblyPathBuf;
            public uint cchBuf;
        }

        [ComImport, Guid("E707DCDE-D1CD-11D2-BAB9-00C04F8ECEAE"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IAssemblyCache
        {
            [PreserveSig]
            int UninstallAssembly(uint dwFlags, [MarshalAs(UnmanagedType.LPWStr)] string pszAssemblyName, IntPtr pRefData, out uint pulDisposition);

            /// <summary>Fills pAsmInfo for the assembly of this display name; an HRESULT of ERROR_FILE_NOT_FOUND when the cache lacks it.</summary>
            [PreserveSig]
            int QueryAssemblyInfo(uint dwFlags, [MarshalAs(UnmanagedType.LPWStr)] string pszAssemblyName, ref ASSEMBLY_INFO pAsmInfo);
        }

        [DllImport("fusion.dll")]
        public static extern int CreateAssemblyCache(out IAssemblyCache ppAsmCache, uint dwReserved);
    }

    public static class Gdi32
    {
        /// <summary>
        /// Frees a GDI object (a bitmap handle made by Bitmap.GetHbitmap, for example).
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);
    }

    public static class User32
    {
        /// <summary>
        /// Major version of the running Windows.
        /// </summary>
        public static int MajorVersion
        {
            get { return Environment.OSVersion.Version.Major; }
        }

        /// <summary>
        /// Minor version of the running Windows.
        /// </summary>
        public static int MinorVersion
        {
            get { return Environment.OSVersion.Version.Minor; }
        }

        [DllImport("user32.dll")]
        public static extern bool EnumWindows(EnumWindowsProc lpEnumFunc, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        public static extern bool EnumChildWindows(IntPtr hWndParent, EnumWindowsProc lpEnumFunc, IntPtr lParam);

        /// <summary>
        /// Returns every descendant window of the parent.
        /// </summary>
        public static IList<HWND> EnumChildWindows(HWND parent)
        {
            List<HWND> children = new List<HWND>();
            EnumChildWindows(parent, (hwnd, lParam) => { children.Add(hwnd); return true; }, IntPtr.Zero);
            return children;
        }

        [DllImport("user32.dll")]
        public static extern bool EnumThreadWindows(int dwThreadId, EnumThreadProc lpfn, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "GetClassNameW", CharSet = CharSet.Unicode)]
        public static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        /// <summary>
        /// Returns the class name of the window, read into a buffer of maxLength characters.
        /// </summary>
        public static string GetClassName(IntPtr hWnd, int maxLength)
        {
            StringBuilder sb = new StringBuilder(maxLength);
            GetClassName(hWnd, sb, maxLength);
            return sb.ToString();
        }

        [DllImport("user32.dll", EntryPoint = "GetWindowTextW", CharSet = CharSet.Unicode)]
        public static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport("user32.dll", EntryPoint = "GetWindowTextLengthW", CharSet = CharSet.Unicode)]
        public static extern int GetWindowTextLength(IntPtr hWnd);

        /// <summary>
        /// Returns the title text of the window.
        /// </summary>
        public static string GetWindowText(IntPtr hWnd)
        {
            StringBuilder sb = new StringBuilder(GetWindowTextLength(hWnd) + 1);
            GetWindowText(hWnd, sb, sb.Capacity);
            return sb.ToString();
        }

        [DllImport("user32.dll")]
        public static extern IntPtr GetParent(IntPtr hWnd);

        /// <summary>
        /// Converts a point of the window's client area to screen coordinates, in place.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ClientToScreen(IntPtr hWnd, ref System.Drawing.Point lpPoint);

        /// <summary>
        /// Reads the window's client area (its left and top are 0).
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool GetClientRect(IntPtr hWnd, ref RECT lpRect);

        /// <summary>
        /// Sets a value of the window's data (-8, GWL_HWNDPARENT: the owner of a top-level window;
        /// -21, GWL_USERDATA: the application's own value) and returns the value it had.
        /// </summary>
        public const int GWL_HWNDPARENT = -8;
        public const int GWL_USERDATA = -21;

        [DllImport("user32.dll", SetLastError = true)]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        /// <summary>
        /// GetWindowLong's index of the window's style (WS_*).
        /// </summary>
        public const int GWL_STYLE = -16;

        /// <summary>
        /// The window under a screen point.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern IntPtr WindowFromPoint(POINT point);

        /// <summary>
        /// Converts a screen point into the window's client coordinates.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern bool ScreenToClient(IntPtr hWnd, ref POINT point);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern int GetWindowRect(IntPtr hWnd, ref RECT lpRect);

        [DllImport("user32.dll")]
        public static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        [DllImport("user32.dll")]
        public static extern int GetWindowThreadProcessId(IntPtr hWnd, out int lpdwProcessId);

        [DllImport("user32.dll")]
        public static extern bool IsWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int IsWindowVisible(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool IsWindowEnabled(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool IsIconic(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool IsZoomed(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Makes hWndNewParent the parent window of hWndChild (the WPF recorder puts its hidden window into the
        /// recorded application's window); returns the previous parent, or IntPtr.Zero on failure.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        [DllImport("user32.dll")]
        public static extern IntPtr SetFocus(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        public const int WM_COPYDATA = 0x004A;

        [DllImport("user32.dll", EntryPoint = "RegisterWindowMessageW", CharSet = CharSet.Unicode)]
        public static extern uint RegisterWindowMessage(string lpString);

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Sends a message and waits at most timeout milliseconds for the window to handle it (not at all for a hung
        /// window with SMTO_ABORTIFHUNG); zero when it did not answer in time.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr SendMessageTimeout(IntPtr hWnd, uint msg, UIntPtr wParam, IntPtr lParam, SendMessageTimeoutFlags flags, uint timeout, out UIntPtr result);

        /// <summary>
        /// The window of the calling thread that has the keyboard focus (IntPtr.Zero when none of its windows has it).
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr GetFocus();

        [DllImport("user32.dll")]
        public static extern IntPtr SetWinEventHook(AccessibleEvents eventMin, AccessibleEvents eventMax, IntPtr hmodWinEventProc, WinEventProc lpfnWinEventProc, uint idProcess, uint idThread, SetWinEventHookParameter dwflags);

        [DllImport("user32.dll")]
        public static extern bool UnhookWinEvent(IntPtr hWinEventHook);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint uFlags);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr SetWindowsHookEx(HookType idHook, HookProc lpfn, IntPtr hMod, int dwThreadId);

        [DllImport("user32.dll")]
        public static extern bool UnhookWindowsHookEx(IntPtr hhk);

        [DllImport("user32.dll")]
        public static extern int CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern bool GetKeyboardState(byte[] lpKeyState);

        [DllImport("user32.dll")]
        public static extern int ToAscii(int uVirtKey, int uScanCode, byte[] lpKeyState, ref uint lpChar, int uFlags);

        [DllImport("user32.dll", EntryPoint = "LoadStringW", CharSet = CharSet.Unicode)]
        public static extern int LoadString(IntPtr hInstance, int uID, StringBuilder lpBuffer, int nBufferMax);
    }
}
