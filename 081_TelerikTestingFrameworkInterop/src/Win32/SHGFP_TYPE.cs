/*
 * Selects a folder's current path (0) or its default path (1).
 */
namespace Telerik.TestingFramework.Interop.Win32
{
    public enum SHGFP_TYPE
    {
        SHGFP_TYPE_CURRENT  = 0,
        SHGFP_TYPE_DEFAULT  = 1,
    }
}
