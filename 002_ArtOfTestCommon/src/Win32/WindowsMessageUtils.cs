using System;
namespace ArtOfTest.Common.Win32
{
    /// <summary>
    /// Splits a packed lParam into signed 16-bit coordinates, as the mouse messages pack them.
    /// </summary>
    static class WindowsMessageUtils
    {
        internal static int GetXLParam(IntPtr lParam)
        {
            // Takes the low word as a signed short, so 0xFFFF gives -1. This matters for points
            // left of or above the origin.
            return BitConverter.ToInt16(BitConverter.GetBytes((int)(lParam.ToInt64() & 0xFFFF)), 0);
        }

        internal static int GetYLParam(IntPtr lParam)
        {
            // The high word is masked as a long, cast back to int, and then shifted
            // arithmetically, so the sign is kept. For example, lParam 0xFFFE0005 gives y = -2.
            return (int)(lParam.ToInt64() & 0xFFFF0000) >> 16;
        }
    }
}
