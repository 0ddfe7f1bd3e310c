/*
 * Status query level; its only value, 0, requests process information.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
    public enum SC_STATUS_TYPE
    {
        SC_STATUS_PROCESS_INFO = 0
    }
}
