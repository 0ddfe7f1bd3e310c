namespace Telerik.Windows.Controls.GridView
{
    using System;

    public partial class GridViewDataControl
    {
        // The delegates behind the events whose accessors GridViewDataControl.EditAndMoveCommands
        // and .BeginEditAndRowValidation write out.
        private EventHandler<VisibilityChangedEventArgs> searchPanelVisibilityChangedEvent;
        private EventHandler<GridViewPreparingCellForEditEventArgs> preparingCellForEditEvent;
        private EventHandler<GridViewPreparingCellForEditEventArgs> preparedCellForEditEvent;

        private event EventHandler<GridView.FrozenColumnsChangedEventArgs> FrozenColumnsChangedInternal;

        /// <summary>
        /// Occurs when a property of the grid that is not a dependency property changes.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The selected items (rows).
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<object> SelectedItems
        {
            get { return this.ItemSelection != null ? this.ItemSelection.SelectedItems : null; }
        }

        internal Selection.GridViewItemSelectionHandler ItemSelection { get; private set; }

        /// <summary>
        /// The grid runs its own item selection.
        /// </summary>
        private bool ShouldHandleSelection
        {
            get { return true; }
        }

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
