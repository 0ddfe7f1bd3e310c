using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ArtOfTest.Common.Win32
{
    /// <summary>
    /// Chooses which side the first window takes when windows are tiled.
    /// </summary>
    public enum TileWindowsOption
    {
        FirstWindowLeft = 0x0,
        FirstWindowRight = 0x1,
    }

    /// <summary>
    /// Z-order targets for placing a window; the values run 0 to 3.
    /// </summary>
    public enum WindowPosition
    {
        Bottom = 0x0,
        NoTopMost = 0x1,
        Top = 0x2,
        TopMost = 0x3,
    }

    #region KeyboardHookStruct

    /// <summary>
    /// The structure returned by the Keyboard Hook.
    /// This provides data about the key hit and the
    /// conditions under which it was hit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct KeyboardHookStruct
    {
        /// <summary>
        /// Specifies a virtual-key code. The code must be a value in the
        /// range 1 to 254.
        /// </summary>
        public int VirtualKeyCode;
        /// <summary>
        /// A Hardware scan code for the key.
        /// </summary>
        public int ScanCode;
        /// <summary>
        /// If the application is a Console Application
        /// reading INPUT_RECORD structures then the following flags match the
        /// bits in the dwControlKeyState element of the KEY_EVENT_RECORD structure.
        /// <code>
        /// RIGHT_ALT_PRESSED 
        /// The right ALT key is pressed. 
        /// LEFT_ALT_PRESSED 
        /// The left ALT key is pressed. 
        /// RIGHT_CTRL_PRESSED 
        /// The right CTRL key is pressed. 
        /// LEFT_CTRL_PRESSED 
        /// The left CTRL key is pressed. 
        /// SHIFT_PRESSED 
        /// The SHIFT key is pressed. 
        /// NUMLOCK_ON 
        /// The NUM LOCK light is on. 
        /// SCROLLLOCK_ON 
        /// The SCROLL LOCK light is on. 
        /// CAPSLOCK_ON 
        /// The CAPS LOCK light is on. 
        /// ENHANCED_KEY 
        /// The key is enhanced. 
        /// </code>
        /// </summary>
        public int Flags;
        /// <summary>
        /// The time of the message
        /// </summary>
        public int Time;
        /// <summary>
        /// Additional info to the callback using GetMessageExtraInfo. (Optional)
        /// </summary>
        public int ExtraInfo;
    }
    #endregion

    #region TrackMouseHookStruct

    /// <summary>
    /// Sequential layout keeps field order matching the native mouse hook structure so marshaling
    /// reads fields at the right offsets.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct MOUSEHOOKSTRUCT
    {
        /// <summary>
        /// Embedded POINT, so its two ints come first in memory.
        /// </summary>
        public POINT pt;
        /// <summary>
        /// Declared as int, so the window handle occupies 32 bits here, unlike IntPtr fields
        /// elsewhere.
        /// </summary>
        public int hwnd;
        public int wHitTestCode;
        public int dwExtraInfo;
    }
    #endregion

    #region POINT
    /// <summary>
    /// POINT structure required by WINDOWINFO
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct POINT
    {
        /// <summary>
        /// The x-coordinate of the point.
        /// </summary>
        public int x;
        /// <summary>
        /// The y-coordinate of the point.
        /// </summary>
        public int y;
    }
    #endregion

    #region SIZE
    /// <summary>
    /// SIZE structure required by WINDOWINFO
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct SIZE
    {
        /// <summary>
        /// The cx-coordinate of the point.
        /// </summary>
        public int cx;
        /// <summary>
        /// The cy-coordinate of the point.
        /// </summary>
        public int cy;
    }
    #endregion

    #region LOGBRUSH

    /// <summary>
    /// Sequential layout makes the three uints map in order onto the native brush description.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct LOGBRUSH
    {
        public uint lbStyle;
        public uint lbColor;
        public uint lbHatch;
    }
    #endregion
    #region TrackMouseEvent
    /// <summary>
    /// Sequential layout is needed because the native call reads these fields by offset.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct TRACKMOUSEEVENT
    {
        /// <summary>
        /// Must be set to the structure's byte size, for example via Marshal.SizeOf, before passing
        /// it in.
        /// </summary>
        public uint cbSize;
        public uint dwFlags;
        /// <summary>
        /// IntPtr sizes the handle to the process bitness, so cbSize differs between 32 and 64 bit.
        /// </summary>
        public IntPtr hwndTrack;
        public uint dwHoverTime;

    }
    #endregion
    #region TrackMouseEvents
    /// <summary>
    /// Same field shape as TRACKMOUSEEVENT; either can be marshaled to the same native call.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct TRACKMOUSEEVENTS
    {
        /// <summary>
        /// Must be set to Marshal.SizeOf of this struct before the call.
        /// </summary>
        public uint cbSize;
        public uint dwFlags;
        public IntPtr hWnd;
        public uint dwHoverTime;
    }
    #endregion

}
