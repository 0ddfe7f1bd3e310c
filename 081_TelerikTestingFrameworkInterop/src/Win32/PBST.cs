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
    public enum PBST
    {
        PBST_NORMAL = 1,
        PBST_ERROR = 2,
        PBST_PAUSED = 3
    }
    
}
