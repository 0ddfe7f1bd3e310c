/*
 * 64-bit registration handle; NULL names the zero value.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
    public enum REGHANDLE : ulong
    {
        NULL = 0UL
    }
}
