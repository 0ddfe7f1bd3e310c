using System;

namespace Telerik.Windows.Controls.Wizard
{
    /// <summary>
    /// Contains information abount a specific event of a page.
    /// </summary>
    public class PageEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PageEventArgs"/> class.
        /// </summary>
        public PageEventArgs(WizardPage page)
        {
            // The page is set at construction. Its setter is protected internal, so only derived
            // types or this assembly can replace it.
            this.Page = page;
        }

        /// <summary>
        /// Gets the page.
        /// </summary>
        /// <value>The page.</value>
        public WizardPage Page { get; protected internal set; }
    }
}
