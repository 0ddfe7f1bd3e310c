/*
 * Declares internal value types that match Win32 structures for interop; LayoutKind.Sequential
 * keeps the fields in declaration order in memory, so they line up with the native layout.
 */
using System;
using System.Runtime.InteropServices;

namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// win32 POINT structure
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct POINT
    {
        public Int32 x;
        public Int32 y;
    }

    /// <summary>
    /// win32 RECT sructure
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct RECT
    {
        public Int32 left;
        public Int32 top;
        /// <summary>
        /// Right and bottom are edge coordinates, not a width and height: left 10 and right 110
        /// give a width of 100.
        /// </summary>
        public Int32 right;
        public Int32 bottom;
    }

    /// <summary>
    /// raw LOGBRUSH structure
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct LOGBRUSH
    {
        public UInt32 lbStyle;
        public UInt32 lbColor;
        public UInt32 lbHatch;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct SIZE
    {
        /// <summary>
        /// In Win32 SIZE, cx is the width and cy is the height.
        /// </summary>
        public Int32 cx;
        public Int32 cy;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct TRACKMOUSEEVENT
    {
        /// <summary>
        /// Win32 expects cbSize to hold the structure's byte size, for example from Marshal.SizeOf,
        /// before the structure is passed.
        /// </summary>
        public UInt32 cbSize;
        public UInt32 dwFlags;
        public IntPtr hwndTrack;
        public UInt32 dwHoverTime;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct TRACKMOUSEEVENTS
    {
        /// <summary>
        /// Same layout as TRACKMOUSEEVENT, with the window handle field named hWnd instead of
        /// hwndTrack.
        /// </summary>
        public UInt32 cbSize;
        public UInt32 dwFlags;
        public IntPtr hWnd;
        public UInt32 dwHoverTime;
    }
}
