/*
 * Access mask for resource manager objects. Specific rights sit in bits 0 to 6, standard rights in
 * bits 16 to 20 and generic rights in the top four bits. The GENERIC and ALL_ACCESS members are
 * built by ORing these together. C# lets enum members refer to members declared further down, so
 * line order does not affect the values.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
    using System;

    [Flags]
    public enum ResourceManagerAccessRights : uint
    {
        //
        // Resource Manager-specific access rights
        //
        RESOURCEMANAGER_QUERY_INFORMATION           = 0x00000001,
        RESOURCEMANAGER_SET_INFORMATION             = 0x00000002,
        RESOURCEMANAGER_RECOVER                     = 0x00000004,
        RESOURCEMANAGER_ENLIST                      = 0x00000008,
        RESOURCEMANAGER_GET_NOTIFICATION            = 0x00000010,
        RESOURCEMANAGER_REGISTER_PROTOCOL           = 0x00000020,
        RESOURCEMANAGER_COMPLETE_PROPAGATION        = 0x00000040,

        /// <summary>
        /// 0x20000 | 0x1 | 0x100000 = 0x00120001.
        /// </summary>
        RESOURCEMANAGER_GENERIC_READ                = STANDARD_RIGHTS_READ | RESOURCEMANAGER_QUERY_INFORMATION
            | SYNCHRONIZE,
        /// <summary>
        /// The six specific bits 0x02 to 0x40 sum to 0x7E, so the value is 0x20000 | 0x7E |
        /// 0x100000 = 0x0012007E.
        /// </summary>
        RESOURCEMANAGER_GENERIC_WRITE               = STANDARD_RIGHTS_WRITE | RESOURCEMANAGER_SET_INFORMATION
            | RESOURCEMANAGER_RECOVER | RESOURCEMANAGER_ENLIST | RESOURCEMANAGER_GET_NOTIFICATION
            | RESOURCEMANAGER_REGISTER_PROTOCOL | RESOURCEMANAGER_COMPLETE_PROPAGATION | SYNCHRONIZE,
        /// <summary>
        /// 0x04 | 0x08 | 0x10 | 0x40 = 0x5C, so the value is 0x0012005C.
        /// </summary>
        RESOURCEMANAGER_GENERIC_EXECUTE             = STANDARD_RIGHTS_EXECUTE | RESOURCEMANAGER_RECOVER
            | RESOURCEMANAGER_ENLIST | RESOURCEMANAGER_GET_NOTIFICATION | RESOURCEMANAGER_COMPLETE_PROPAGATION
            | SYNCHRONIZE,
        /// <summary>
        /// 0xF0000 | 0x120001 | 0x12007E | 0x12005C = 0x001F007F, which covers every specific bit.
        /// </summary>
        RESOURCEMANAGER_ALL_ACCESS = STANDARD_RIGHTS_REQUIRED | RESOURCEMANAGER_GENERIC_READ
            | RESOURCEMANAGER_GENERIC_WRITE | RESOURCEMANAGER_GENERIC_EXECUTE,

        //
        // Standard access rights
        //
        DELETE                                      = 0x00010000,
        READ_CONTROL                                = 0x00020000,
        SYNCHRONIZE                                 = 0x00100000,
        WRITE_DAC                                   = 0x00040000,
        WRITE_OWNER                                 = 0x00080000,

        /// <summary>
        /// Adds SYNCHRONIZE (0x100000) to the required set 0xF0000.
        /// </summary>
        STANDARD_RIGHTS_ALL                         = 0x001F0000,
        /// <summary>
        /// These three standard members each equal READ_CONTROL's value, 0x20000, written as a
        /// literal.
        /// </summary>
        STANDARD_RIGHTS_EXECUTE                     = (/* READ_CONTROL */ 0x00020000),
        STANDARD_RIGHTS_READ                        = (/* READ_CONTROL */ 0x00020000),
        /// <summary>
        /// DELETE | READ_CONTROL | WRITE_DAC | WRITE_OWNER = 0x10000 + 0x20000 + 0x40000 + 0x80000
        /// = 0xF0000.
        /// </summary>
        STANDARD_RIGHTS_REQUIRED                    = 0x000F0000,
        STANDARD_RIGHTS_WRITE                       = (/* READ_CONTROL */ 0x00020000),

        //
        // Generic rights
        //
        GENERIC_ALL                                 = 0x10000000,
        GENERIC_EXECUTE                             = 0x20000000,
        GENERIC_WRITE                               = 0x40000000,
        /// <summary>
        /// 0x80000000 sets the top bit, which fits because the base type is uint.
        /// </summary>
        GENERIC_READ                                = 0x80000000,
    }
}
