using System;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// Provides data for cell specific events that don't specify <see cref="RoutedEventArgs.OriginalSource"/>.
    /// </summary>
    public class CellEventArgs : Telerik.Windows.RadRoutedEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CellEventArgs"/> class.
        /// </summary>
        /// <param name="cell">The cell.</param>
        public CellEventArgs(GridViewCellBase cell)
        {
            // Null is rejected so handlers can rely on Cell always being set.
            if (cell == null)
            {
                throw new ArgumentNullException("cell");
            }

            this.Cell = cell;
        }

        /// <summary>
        /// Gets the cell that raised the event.
        /// </summary>
        public GridViewCellBase Cell { get; private set; }
    }
}
