namespace Telerik.Windows.Controls.GridView
{
    using System;

    public partial class GridViewDataControl
    {
        /// <summary>
        /// The directions the grid moves the current cell in; the grid-only ones (Home, End, Top,
        /// Bottom, PageUp, PageDown) map to the nearest system direction.
        /// </summary>
        internal enum FocusNavigationDirection
        {
            Next,
            Previous,
            First,
            Last,
            Left,
            Right,
            Up,
            Down,
            Home,
            End,
            Top,
            Bottom,
            PageUp,
            PageDown
        }
    }
}
