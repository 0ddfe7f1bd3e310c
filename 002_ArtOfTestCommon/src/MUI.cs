using System;
using System.IO;
using System.Text;
using System.Threading;
using ArtOfTest.Common.Win32;
using Kernel = ArtOfTest.Common.Win32.NativeMethods.Kernel32;
using User = ArtOfTest.Common.Win32.NativeMethods.User32;

namespace ArtOfTest.Common
{
    /// <summary>
    /// Provides access to the MUI interface.
    /// </summary>
    public static class MUI
    {
        /// <summary>
        /// Evaluated once, from the UI culture of the thread that first touches this class.
        /// </summary>
        public static string MUIDirectory = Path.Combine(
            Environment.SystemDirectory, Thread.CurrentThread.CurrentUICulture.ToString());
		
		public static string GetString(string module, int Id, string defaultValue, Func<string, string> func)
		{
			IntPtr hinst = IntPtr.Zero;
			string mlsName = defaultValue;
			try
			{
				hinst = Kernel.LoadLibrary(module);
				if (hinst != IntPtr.Zero)
				{
					StringBuilder sb = new StringBuilder(100);
					// LoadString can write at most Capacity characters, so strings longer than
					// that come back truncated.
					if (User.LoadString(hinst, Id, sb, sb.Capacity + 1) > 0)
					{
						// now translate it with the supplied function.
						mlsName = func(sb.ToString());
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure, including one thrown by func, is traced and the default value is
				// returned.
				TraceInfo.Error.ReportException(ex, "Unable to localize string #" + Id + " in module " + module);
			}
			finally
			{
				// The library is freed even when loading the string or translating it throws.
				if (hinst != IntPtr.Zero)
				{
					Kernel.FreeLibrary(hinst);
				}
			}
			return mlsName;
		}

        public static string GetString(string module, int Id, string defaultValue)
        {
        	return GetString(module, Id, defaultValue, s => s);
        }

        public static string GetString(string module, int Id)
        {
            return GetString(module, Id, String.Empty);
        }
    }
}
