using System;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// The rich-text box's own check of who may edit a permission range: a range for everyone may be edited by
    /// anyone; a range for a user by the box's current user of that name (letter case aside). It tells the box
    /// when its user changes, so the ranges are checked again.
    /// </summary>
    public class DefaultCredentialsValidator : IProtectionAuthenticationProvider
    {
        private readonly RadRichTextBox richTextBox;

        public DefaultCredentialsValidator(RadRichTextBox richTextBox)
        {
            if (richTextBox == null)
            {
                throw new ArgumentNullException("richTextBox");
            }

            this.richTextBox = richTextBox;
            this.richTextBox.UserInfoChanged += this.RichTextBox_UserInfoChanged;
        }

        public event EventHandler AuthenticationDataChanged;

        public bool CanEdit(PermissionRangeInfo permissionInfo)
        {
            if (permissionInfo == null)
            {
                return false;
            }

            if (permissionInfo.Type == PermissionType.Everyone)
            {
                return true;
            }

            UserInfo user = this.richTextBox.CurrentUser;
            return user != null && !string.IsNullOrEmpty(permissionInfo.Name)
                && string.Equals(permissionInfo.Name, user.Username, StringComparison.OrdinalIgnoreCase);
        }

        private void RichTextBox_UserInfoChanged(object sender, EventArgs e)
        {
            EventHandler handler = this.AuthenticationDataChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
