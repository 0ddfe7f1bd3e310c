namespace Telerik.TestingFramework.Interop.Win32
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The entry point lives in scrnsave.dll, so a missing DLL fails on first call, not at load.
    /// </summary>
    public static class SCRNSAVE
    {
        /// <summary>
        ///  The DefScreenSaverProc function provides default processing for any screen saver messages that an application does not process.
        /// </summary>
        /// <param name="hWnd">Handle to the screen saver window.</param>
        /// <param name="msg">Specifies the message to be processed.</param>
        /// <param name="wParam">Specifies additional message-specific information.</param>
        /// <param name="lParam"> Specifies additional message-specific information.</param>
        /// <returns>The value that is returned depends on the message.</returns>
        /// <remarks>
        /// A screen saver procedure must call <see cref="DefScreenSaverProc"/> for any message it does not process.Applications must not intercept the WM_CLOSE message.
        /// If the user clicks the close button on <see cref="SCRNSAVE.DefScreenSaverProc"/>, it posts a WM_CLOSE
        /// message to the screen saver procedure. <see cref="SCRNSAVE.DefScreenSaverProc"/>processes the message and
        /// then posts a WM_SYSCOMMAND message to the Desktop process' message queue. The DefWindowProc function's handling of the WM_SYSCOMMAND message has the effect of closing the running screen saver.
        ///
        /// Applications do not typically intercept the WM_ACTIVATE message.Under Windows 95, Windows 98, and Windows NT 4.0, <see cref="SCRNSAVE.DefScreenSaverProc"/> processes WM_ACTIVATE and causes <see cref="SCRNSAVE.DefScreenSaverProc"/> to receive a subsequent WM_CLOSE message. <see cref="SCRNSAVE.DefScreenSaverProc"/> processes this message as described in the preceding paragraph.
        /// </remarks>
        [DllImport("scrnsave.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int DefScreenSaverProc([In] HWND hWnd, [In] WindowMessageId msg, [In] IntPtr wParam, [In] IntPtr lParam);
    }
}
