/*
 * Defines flag enums for Windows OS version checks: one selects which version fields take part in
 * a comparison, and the other names the kind of system.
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
    /// <summary>
    /// Members combine bitwise; VER_MAJORVERSION | VER_MINORVERSION is 3.
    /// </summary>
    [Flags]
    public enum OSVersionTypeMask : UInt32
    {
        VER_MINORVERSION = 1,
        VER_MAJORVERSION = 2,
        VER_BUILDNUMBER = 4,
        VER_PLATFORMID = 8,
        VER_SERVICEPACKMINOR = 16,
        VER_SERVICEPACKMAJOR = 32,
        VER_SUITENAME = 64,
        VER_PRODUCT_TYPE = 128
    }

    /// <summary>
    /// These values are distinct codes to compare whole, not bits to combine.
    /// </summary>
    [Flags]
    public enum OSVersionProductType : Byte
    {
        VER_NT_WORKSTATION = 1,
        VER_NT_DOMAIN_CONTROLLER = 2,
        VER_NT_SERVER = 3
    }
}
