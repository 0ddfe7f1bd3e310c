/*
 * Plain codes 0 to 3, not bits, that choose the shell hook registration action.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
    public enum RegisterShellHookWindowCode : uint
    {
        RSH_UNREGISTER = 0,
        RSH_REGISTER = 1,
        RSH_PROGMAN = 2,
        RSH_TASKMAN = 3,
    }
}
