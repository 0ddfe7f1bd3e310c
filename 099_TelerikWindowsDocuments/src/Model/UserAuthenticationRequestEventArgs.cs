using System;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Asks whether the current user may edit a permission range; handlers set IsAuthenticated.
    /// </summary>
    public class UserAuthenticationRequestEventArgs : EventArgs
    {
        public UserAuthenticationRequestEventArgs(PermissionRangeInfo permissionInfo)
        {
            this.PermissionInfo = permissionInfo;
        }

        public PermissionRangeInfo PermissionInfo { get; private set; }

        public bool IsAuthenticated { get; set; }
    }
}
