using System.ComponentModel;

namespace Telerik.Windows.Controls.Data.PropertyGrid {
    /// <summary>
    /// Holds the filter text of the RadPropertyGrid when the FilteringProperties method is called.
    /// </summary>
    public class PropertyGridFilteringEventArgs : CancelEventArgs {
        /// <summary>
        /// Gets or sets the FilterText used as an argument to the FilteringProperties method.
        /// </summary>
        /// <value>The filter text.</value>
        public string FilterText {
            // Read-only to handlers. It is set only by the constructor.
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyGridFilteringEventArgs"/> class.
        /// </summary>
        /// <param name="filterText">The filter text.</param>
        public PropertyGridFilteringEventArgs(string filterText) {
            this.FilterText = filterText;
        }
    }
}
