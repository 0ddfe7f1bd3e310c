/*
 * Enumeration level selector; its only value, 0, requests per-process information.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
    public enum SC_ENUM_TYPE
    {
        SC_ENUM_PROCESS_INFO = 0
    }
}
