/*
 * Defines the NT object attribute flags that control how a kernel object name is opened or
 * created.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;

// ReSharper disable ExplicitCallerInfoArgument
// ReSharper disable UnusedMember.Global
// ReSharper disable UnusedMemberInSuper.Global
// ReSharper disable InconsistentNaming

#pragma warning disable 1591

namespace Telerik.TestingFramework.Interop.Win32
{
    [Flags]
    public enum ObjectAttributeFlags : uint
    {
        OBJ_INHERIT = 0x00000002,
        OBJ_PERMANENT = 0x00000010,
        OBJ_EXCLUSIVE = 0x00000020,
        OBJ_CASE_INSENSITIVE = 0x00000040,
        OBJ_OPENIF = 0x00000080,
        OBJ_OPENLINK = 0x00000100,
        OBJ_KERNEL_HANDLE = 0x00000200,
        OBJ_FORCE_ACCESS_CHECK = 0x00000400,
        /// <summary>
        /// This is the OR of every flag above: 0x2 + 0x10 + 0x20 + 0x40 + 0x80 + 0x100 + 0x200 +
        /// 0x400 = 0x7F2.
        /// </summary>
        OBJ_VALID_ATTRIBUTES = 0x000007F2
    }
}
