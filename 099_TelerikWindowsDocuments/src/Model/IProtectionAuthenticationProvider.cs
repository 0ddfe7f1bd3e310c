using System;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Tells whether the current user may edit a permission range of a protected document, and when what it knows
    /// of the user changes.
    /// </summary>
    public interface IProtectionAuthenticationProvider
    {
        event EventHandler AuthenticationDataChanged;

        bool CanEdit(PermissionRangeInfo permissionInfo);
    }
}
