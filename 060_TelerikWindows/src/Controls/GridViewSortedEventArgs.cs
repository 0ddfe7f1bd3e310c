/*
 * Routed event arguments carrying the column passed at construction; Column cannot be reassigned
 * from outside.
 */
namespace Telerik.Windows.Controls
{
    public class GridViewSortedEventArgs : RadRoutedEventArgs
    {
        public GridViewSortedEventArgs(GridViewColumn column)
        {
            this.Column = column;
        }

        public GridViewColumn Column { get; private set; }
    }
}
