/*
 * Flags that choose what a shell folder enumeration returns, such as folders, non-folders and
 * hidden items. Each flag is one bit, from 0x10 up to 0x10000.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
    using System;

    [Flags]
    public enum SHCONTF : uint
    {
        SHCONTF_CHECKING_FOR_CHILDREN = 0x00000010,
        /// <summary>
        /// ORing FOLDERS and NONFOLDERS gives 0x60, which lists both kinds of item.
        /// </summary>
        SHCONTF_FOLDERS = 0x00000020,
        SHCONTF_NONFOLDERS = 0x00000040,
        SHCONTF_INCLUDEHIDDEN = 0x00000080,
        SHCONTF_INIT_ON_FIRST_NEXT = 0x00000100,
        SHCONTF_NETPRINTERSRCH = 0x00000200,
        SHCONTF_SHAREABLE = 0x00000400,
        SHCONTF_STORAGE = 0x00000800,
        SHCONTF_NAVIGATION_ENUM = 0x00001000,
        SHCONTF_FASTITEMS = 0x00002000,
        SHCONTF_FLATLIST = 0x00004000,
        SHCONTF_ENABLE_ASYNC = 0x00008000,
        SHCONTF_INCLUDESUPERHIDDEN = 0x00010000
    }
}
