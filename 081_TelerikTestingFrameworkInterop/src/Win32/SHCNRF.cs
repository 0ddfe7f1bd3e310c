/*
 * Change notification source and delivery bits on a signed int: 0x1, 0x2, 0x1000 and 0x8000.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
    using System;

    [Flags]
    public enum SHCNRF : int
    {
        SHCNRF_InterruptLevel       = 0x0001,
        SHCNRF_ShellLevel           = 0x0002,
        SHCNRF_RecursiveInterrupt   = 0x1000,
        SHCNRF_NewDelivery          = 0x8000,
    }
}
