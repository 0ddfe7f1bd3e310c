/*
 * Two-state switch: 0 enables and 1 disables.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
    public enum SCNRT_STATUS
    {
        SCNRT_ENABLE =  0,
        SCNRT_DISABLE = 1,
    }
}
