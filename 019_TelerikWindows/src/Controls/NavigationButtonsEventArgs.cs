using System;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Contains information abount a specific event of a page.
    /// </summary>
    public class NavigationButtonsEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NavigationButtonsEventArgs"/> class.
        /// </summary>
        public NavigationButtonsEventArgs(int selectedPageIndex)
        {
            // The index is captured when the args are created. The provider passes
            // SelectedPageIndex before the wizard handles the navigation.
            this.SelectedPageIndex = selectedPageIndex;
        }

        /// <summary>
        /// Gets the selected page index.
        /// </summary>
        /// <value>The selected page index.</value>
        public int SelectedPageIndex { get; set; }
    }
}
