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
    // NTDLL
    public enum OBJECT_INFORMATION_CLASS : uint
    {
        /// <summary>
        /// Values are passed to native code as numbers, so they must stay at 0, 1 and 2.
        /// </summary>
        ObjectBasicInformation = 0,
        ObjectNameInformation = 1,
        ObjectTypeInformation = 2
    };
}
