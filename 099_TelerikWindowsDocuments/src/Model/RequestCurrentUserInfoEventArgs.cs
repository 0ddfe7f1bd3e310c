using System;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Provides data for the event that requests a current user.
    /// </summary>
    public class RequestCurrentUserInfoEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets a value indicating whether the event is handled.
        /// If it is set to false, the current user is returned as null.
        /// </summary>
        public bool Handled { get; set; }

        /// <summary>
        /// Gets or sets the current user.
        /// </summary>
        /// <value>The current <see cref="UserInfo"/>.</value>
        public UserInfo CurrentUser { get; set; }
    }
}
