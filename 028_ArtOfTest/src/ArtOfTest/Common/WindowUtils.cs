using System;
using System.Collections.Generic;
using System.Threading;
using ArtOfTest.Common.Win32.NativeMethods;

namespace ArtOfTest.Common
{
    internal class WindowUtils
    {
        /// <summary>
        /// IntPtr.Zero lists top-level windows. Otherwise EnumChildWindows lists all descendants,
        /// not just direct children.
        /// </summary>
        internal static List<IntPtr> GetChildWindows(IntPtr window)
        {
            List<IntPtr> childWindows = new List<IntPtr>();

            EnumWindowsProc callback = (child, lParam) =>
                {
                    childWindows.Add(child);
                    return true; // always continue enumerating match will eventually be found
                };

            if (window == IntPtr.Zero)
                User32.EnumWindows(callback, IntPtr.Zero);
            else
                User32.EnumChildWindows(window, callback, IntPtr.Zero);

            return childWindows;
        }

        /// <summary>
        /// Depth-first. The first window in enumeration order whose class name matches, compared
        /// ordinally and ignoring case, is returned. IntPtr.Zero means no match.
        /// </summary>
        internal static IntPtr FindWindowRecursivelyInternal(IntPtr parentHwnd, string className)
        {
            foreach (var childhWnd in WindowUtils.GetChildWindows(parentHwnd))
            {
                if (WindowUtils.GetWindowClassName(childhWnd).Equals(className, StringComparison.OrdinalIgnoreCase))
                    return childhWnd;

                IntPtr foundhWnd = WindowUtils.FindWindowRecursivelyInternal(childhWnd, className);
                if (foundhWnd != IntPtr.Zero)
                    return foundhWnd;
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// Returns a handle to the window with the specified class name belonging to the process owning a given window.
        /// </summary>
        /// <param name="parentHwnd">A handle to the parent window whose child windows are to be examined.</param>
        /// <param name="className">The class name of the window to be found.</param>
        /// <returns>If the function succeeds, the return value is a handle to the window that has the specified class name. 
        /// If the function fails or does not find the window, the return value is NULL.</returns>
        /// <exception cref="ArgumentException">Thrown if delaySearchPeriod has a negative value.</exception>
        public static IntPtr FindWindowRecursively(IntPtr parentHwnd, string className, int delaySearchPeriod)
        {
            // Zero means search at once. Negative values throw before any sleep.
            if (delaySearchPeriod < 0)
                throw new ArgumentException("Delay search period can't be negative.", "delaySearchPeriod");

            if (delaySearchPeriod > 0)
                Thread.Sleep(delaySearchPeriod);

            return FindWindowRecursivelyInternal(parentHwnd, className);
        }


        /// <summary>
        /// Retrieves the class name of the specified window.
        /// </summary>
        /// <param name="handle">Handle of the window.</param>
        /// <returns>Class name of the specified window.</returns>
        public static string GetWindowClassName(IntPtr handle)
        {
            // Window class names are at most 256 characters, so 260 holds any of them.
            System.Text.StringBuilder className = new System.Text.StringBuilder(260, 260);
            User32.GetClassName(handle, className, className.Capacity);
            return className.ToString();
        }

        /// <summary>
        /// Retrieves the caption (title) of the specified window.
        /// </summary>
        /// <param name="handle">Handle of the window.</param>
        /// <returns>Caption/title of the specified window.</returns>
        public static string GetWindowCaption(IntPtr handle)
        {
            // The +1 leaves room for the terminating null, which GetWindowText counts within its
            // maximum length.
            int captionLength = User32.GetWindowTextLength(handle) + 1;
            System.Text.StringBuilder builder = new System.Text.StringBuilder(captionLength, captionLength);
            User32.GetWindowText(handle, builder, builder.Capacity);

            return builder.ToString();
        }
    }
}
