using System.ComponentModel;
using Win32 = System.Runtime.InteropServices;

namespace ArtOfTest.WebAii.Win32
{
    /// <summary>
    /// Utility to help with error reporting on Win32 calls.
    /// </summary>
    public static class Win32Error
    {
        /// <summary>
        /// Stores the last win32 error if an error occured. Otherwise it
        /// should be <see cref="string.Empty"/>.
        /// </summary>
        private static string  _lastErrorString = string.Empty;

        /// <summary>
        /// Gets or sets the last win32 error if an error occured. Otherwise
        /// the value of the string should be empty.
        /// </summary>
        public static string LastErrorString
        {
            get { return _lastErrorString; }
            set { _lastErrorString = value; }
        }
        /// <summary>
        /// Sets the last error to the internal field if an error occured;
        /// otherwise it set the field to <see cref="string.Empty"/>.
        /// </summary>
        public static void SetLastWin32Error()
        {
            // Must be called straight after the failing P/Invoke, before any other call can
            // overwrite the thread's last error.
            int error = Win32.Marshal.GetLastWin32Error();
            if (error != 0)
            {
                // Win32Exception maps the code to its system message text.
                string errorMessage =
                    new Win32Exception(error).ToString();
                _lastErrorString =
                    string.Format("Win32 Error Code '{0}' : {1}",
                    error, errorMessage);
            }
            else
            {
                _lastErrorString = string.Empty;
            }
        }
    }
}
