/*
 * Bundles what a change-editing-permissions dialog receives: the permission ranges now in effect,
 * the collection of users, the owning rich text box, and a callback that takes two sequences of
 * PermissionRangeInfo. The constructor sets all four once, and their private setters keep outside
 * code from replacing them.
 */
namespace Telerik.Windows.Documents.UI.Extensibility
{
    using System;
    using System.Collections.Generic;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Documents.Model;

    public class ChangeEditingPermissionsDialogContext
    {
        public IEnumerable<PermissionRangeInfo> CurrentRangePermissions { get; private set; }

        public PermissionInfoCollection Users { get; private set; }

        public Action<IEnumerable<PermissionRangeInfo>, IEnumerable<PermissionRangeInfo>> UpdatePermissionRangeCallback { get; private set; }

        public RadRichTextBox Owner { get; private set; }

        /// <summary>
        /// No argument is checked, so a null value is stored in its property unchanged.
        /// </summary>
        public ChangeEditingPermissionsDialogContext(IEnumerable<PermissionRangeInfo> currentRangePermissions, PermissionInfoCollection users, Action<IEnumerable<PermissionRangeInfo>, IEnumerable<PermissionRangeInfo>> updatePermissionRangeCallback, RadRichTextBox owner)
        {
            this.CurrentRangePermissions = currentRangePermissions;
            this.Users = users;
            this.UpdatePermissionRangeCallback = updatePermissionRangeCallback;
            this.Owner = owner;
        }
    }
}
