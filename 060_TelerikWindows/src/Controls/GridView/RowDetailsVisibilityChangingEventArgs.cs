using System.ComponentModel;
using System.Windows;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// Provides information about a <see cref="GridViewRow.RowDetailsVisibilityChanging">RowDetailsVisibilityChanging</see> event.
    /// </summary>
    public class RowDetailsVisibilityChangingEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RowDetailsVisibilityChangingEventArgs"/> class.
        /// </summary>
        /// <param name="row">The row that is about to be changed.</param>
        /// <param name="newVisibility">The new Visibility of the row.</param>
        public RowDetailsVisibilityChangingEventArgs(GridViewRow row, Visibility? newVisibility)
        {
            // Cancel comes from CancelEventArgs; a handler sets it to stop the details visibility
            // change.
            this.Row = row;
            // Null here means no explicit visibility on the row.
            this.NewVisibility = newVisibility;
        }

        /// <summary>
        /// Gets the <see cref="GridViewRow"/> object whose RowDetailsVisibility is being changed.
        /// </summary>
        public GridViewRow Row
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the new Visibility of the <see cref="Row"/>
        /// </summary>
        public Visibility? NewVisibility
        {
            get;
            private set;
        }
    }
}
