/*
 * shcore.dll imports that read a monitor's scale factor and a process's DPI awareness. Both return
 * their results through out parameters.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
    using System.Runtime.InteropServices;

    public static class SHCORE
    {
        [DllImport("shcore.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern HRESULT GetScaleFactorForMonitor([In] Telerik.TestingFramework.Interop.Win32.HMONITOR hMon, out uint pScale);

        [DllImport("shcore.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int GetProcessDpiAwareness(System.IntPtr hprocess, out Enums.ProcessDPIAwareness value);
    }
}
