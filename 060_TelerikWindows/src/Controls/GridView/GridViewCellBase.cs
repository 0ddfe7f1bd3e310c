using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Data;
using Telerik.Windows.Input.Touch;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// Represents a cell inside the GridView.
    /// </summary>
    [TemplateVisualState(Name = "MouseOver", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
    public abstract class GridViewCellBase : ContentControl, INotifyPropertyChanged, IProvideGridViewColumn
    {
        ///<summary>Identifies the <see cref="CellDoubleClickEvent"/> routed event.</summary>
        public static readonly RoutedEvent CellDoubleClickEvent = EventManager.RegisterRoutedEvent("CellDoubleClick", RoutingStrategy.Bubble, typeof(EventHandler<RadRoutedEventArgs>), typeof(GridViewCellBase));

        /// <summary>
        /// Represents the <see cref="VerticalGridLinesBrushProperty"/>.
        /// </summary>
        internal const string VerticalGridLinesBrushPropertyName = "VerticalGridLinesBrush";

        /// <summary>
        /// Read-only key kept private so only this class can set the brush; outside code sees the
        /// public property below.
        /// </summary>
        private static readonly DependencyPropertyKey VerticalGridLinesBrushPropertyKey =
            DependencyPropertyExtensions.RegisterReadOnly(VerticalGridLinesBrushPropertyName, typeof(Brush), typeof(GridViewCellBase), new PropertyMetadata(Telerik.Windows.Media.Brushes.Transparent));

        /// <summary>
        /// Represents the <see cref="VerticalGridLinesBrush"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty VerticalGridLinesBrushProperty =
            VerticalGridLinesBrushPropertyKey.DependencyProperty;

        internal const string VerticalGridLinesWidthPropertyName = "VerticalGridLinesWidth";

        /// <summary>
        /// Default width 1.0 is what ClearValue restores when vertical grid lines are visible
        /// again.
        /// </summary>
        private static readonly DependencyPropertyKey VerticalGridLinesWidthPropertyKey =
            DependencyPropertyExtensions.RegisterReadOnly(VerticalGridLinesWidthPropertyName, typeof(double), typeof(GridViewCellBase), new PropertyMetadata(1.0));

        /// <summary>
        /// Represents the <see cref="VerticalGridLinesWidth"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty VerticalGridLinesWidthProperty =
            VerticalGridLinesWidthPropertyKey.DependencyProperty;

        private GridViewColumn column;

        private IColumnElement columnElement;

        private PropertyChangedEventHandler propertyChanged;

        private GridViewDataControl parentDataGrid;

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Controls.Control.MouseDoubleClick"/> routed event.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            // Touch-originated double clicks are dropped here; touch double taps raise the same
            // event through OnTapDown instead, so it is not raised twice.
            if (TouchManager.IsTouchInput(e.StylusDevice, this, e.OriginalSource as UIElement))
            {
                return;
            }

            base.OnMouseDoubleClick(e);

            // After a double click the cell raises CellDoubleClick only when the args report
            // ClickCount 1, so this check decides whether the event fires at all.
            if (e.ClickCount == 1)
            {
                this.RaiseEvent(new RadRoutedEventArgs(GridViewCellBase.CellDoubleClickEvent, this));
            }
        }

        ///<summary>
        /// Occurs when the cell is double clicked.
        ///</summary>
        public event EventHandler<RadRoutedEventArgs> CellDoubleClick
        {
            add { this.AddHandler(GridViewCellBase.CellDoubleClickEvent, value); }
            remove { this.RemoveHandler(GridViewCellBase.CellDoubleClickEvent, value); }
        }

        /// <summary>
        /// Gets the <see cref="GridViewColumn"/> that defines the current cell.
        /// </summary>
        public GridViewColumn Column
        {
            get
            {
                return this.column;
            }
            internal set
            {
                // Reference comparison: assigning the same column again raises neither
                // OnColumnChanged nor PropertyChanged.
                if (this.column != value)
                {
                    var oldValue = this.column;

                    this.column = value;
                    // The column field is already updated here, so overrides that read Column see
                    // the new value.
                    this.OnColumnChanged(oldValue, this.column);
                    this.OnPropertyChanged(new PropertyChangedEventArgs("Column"));
                }
            }
        }

        internal IColumnElement ColumnElement
        {
            get
            {
                return this.columnElement;
            }
            set
            {
                this.columnElement = value;

                // Only a GridViewColumn updates Column; other column elements are stored but leave
                // Column unchanged.
                if (value is GridViewColumn column)
                {
                    this.Column = column;
                }
            }
        }

        /// <summary>
        /// Called when the value of the <see cref="Column"/> property changes.
        /// </summary>
        /// <param name="oldColumn">Old value of the Column property.</param>
        /// <param name="newColumn">New value of the Column property.</param>
        protected virtual void OnColumnChanged(GridViewColumn oldColumn, GridViewColumn newColumn)
        {
            // With no parent row or a null column, nothing is cleared.
            if (this.ParentRow != null && newColumn != null)
            {
                this.ParentRow.ClearCell(this, newColumn);
            }
        }

        /// <summary>
        /// Initializes a new instance of the GridViewCellBase class.
        /// </summary>
        protected GridViewCellBase()
        {
        }

        /// <summary>
        /// Occurs when a property value changes. (Inherited from <see cref="INotifyPropertyChanged"/>.)
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { this.propertyChanged += value; }
            remove { this.propertyChanged -= value; }
        }

        /// <summary>
        /// Gets the parent GridViewRow.
        /// </summary>
        public GridViewRowItem ParentRow
        {
            get;
            internal set;
        }

        internal virtual GridViewDataControl ParentDataControl
        {
            get
            {
                // Caches the row's grid so the value survives after the cell is detached from its
                // row.
                if (this.ParentRow != null)
                {
                    this.parentDataGrid = this.ParentRow.GridViewDataControl;
                    return this.ParentRow.GridViewDataControl;
                }

                // Falls back to the cached or explicitly set grid when there is no parent row.
                return this.parentDataGrid;
            }
            set
            {
                this.parentDataGrid = value;
            }
        }

        /// <summary>
        /// Gets the DataColumn or null, if the <see cref="GridViewBoundColumnBase"/> is not a DataColumn.
        /// </summary>
        public GridViewBoundColumnBase DataColumn
        {
            get
            {
                return this.Column as GridViewBoundColumnBase;
            }
        }

        internal Panel OwnerPanel
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the <see cref="T:System.Windows.Media.Brush"/> that is used when drawing the internal vertical grid lines.
        /// </summary>
        /// <value>Default value is <see cref="P:System.Windows.Media.Brushes.Transparent"/>.</value>
        public Brush VerticalGridLinesBrush
        {
            get { return (Brush)this.GetValue(GridViewCellBase.VerticalGridLinesBrushProperty); }
            private set { this.SetValue(GridViewCellBase.VerticalGridLinesBrushPropertyKey, value); }
        }

        /// <summary>
        /// Gets the thickness of the internal vertical grid lines.
        /// </summary>
        /// <value>Default value is 1.00.</value>
        public double VerticalGridLinesWidth
        {
            get { return (double)this.GetValue(GridViewCellBase.VerticalGridLinesWidthProperty); }
            private set { this.SetValue(GridViewCellBase.VerticalGridLinesWidthPropertyKey,value); }
        }

        internal void UpdateGridLines()
        {
            // Cells not yet attached to a grid keep their default brush and width.
            if (this.ParentDataControl == null)
            {
                return;
            }

            this.VerticalGridLinesBrush = this.ParentDataControl.VerticalGridLinesBrush;
            this.UpdateVerticalGridLines();
        }

        private void UpdateVerticalGridLines()
        {
            // GridLinesVisibility is a flags value; only the Vertical bit matters here, so Both
            // also shows vertical lines.
            var showLines = (this.ParentDataControl.GridLinesVisibility & GridLinesVisibility.Vertical) == GridLinesVisibility.Vertical;
            if (showLines)
            {
                // Clearing instead of setting 1.0 restores the registered default.
                this.ClearValue(GridViewCellBase.VerticalGridLinesWidthPropertyKey);
            }
            else
            {
                this.VerticalGridLinesWidth = 0;
            }
        }

        /// <summary>
        /// Called before the <see cref="E:System.Windows.UIElement.MouseEnter"/> event occurs.
        /// </summary>
        /// <param name="e">The data for the event.</param>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            this.ChangeVisualState(true);
        }

        /// <summary>
        /// Called before the <see cref="E:System.Windows.UIElement.MouseLeave"/> event occurs.
        /// </summary>
        /// <param name="e">The data for the event.</param>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            this.ChangeVisualState(true);
        }

        internal virtual void ChangeVisualState(bool useTransitions)
        {
            if (this.IsMouseOver)
            {
                // MouseOver falls back to Normal if the template defines no MouseOver state.
                GridVisualStates.GoToState(this, useTransitions, "MouseOver", "Normal");
            }
            else
            {
                GridVisualStates.GoToState(this, useTransitions, "Normal");
            }
        }

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            if (this.propertyChanged != null)
            {
                this.propertyChanged(this, args);
            }
        }

        /// <summary>
        /// When overridden, updates the value shown by the cell.
        /// </summary>
        internal virtual void UpdateCellValue()
        {
        }

        /// <summary>
        /// Notifies for property changes.
        /// </summary>
        /// <param name="d">The dependency object that changes.</param>
        /// <param name="propertyName">The name of the changed property.</param>
        /// <param name="e">The event arguments.</param>
        /// <param name="target">The target of updating</param>
        internal virtual void NotifyPropertyChanged(DependencyObject d, string propertyName, DependencyPropertyChangedEventArgs e, UpdateTarget target)
        {
            // Property changes aimed at other targets do not reach cells.
            if (!GridViewPropertyUpdater.ShouldUpdateCells(target))
            {
                return;
            }

            if (d == this.ParentDataControl)
            {
                this.OnParentGridPropertyChanged(propertyName);
            }
            else if (d == this.Column)
            {
                this.OnColumnPropertyChanged(e);
            }
        }

        private void OnColumnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // Width changes skip the content refresh; the refresh also runs only when the content
            // is a FrameworkElement.
            if (this.Column != null && e.Property != GridViewColumn.WidthProperty)
            {
                if (this.Content is FrameworkElement element)
                {
                    this.Column.RefreshCellElement(element, e.Property);
                    this.UpdateCellValue();
                }
            }

            // Background is copied whether or not the content was refreshed; a non-Brush value
            // becomes null.
            if (e.Property == GridViewColumn.BackgroundProperty)
            {
                this.Background = e.NewValue as Brush;
            }
        }

        private void OnParentGridPropertyChanged(string propertyName)
        {
          // Only the brush and visibility of grid lines are mirrored from the grid; other grid
          // properties are ignored.
          switch (propertyName)
            {
                case VerticalGridLinesBrushPropertyName:
                  this.VerticalGridLinesBrush = this.ParentDataControl.VerticalGridLinesBrush;
                  break;

                case "GridLinesVisibility":
                  this.UpdateVerticalGridLines();
                  break;
            }
        }

        internal void SetFocus()
        {
            // Focus is taken with IsTabStop briefly on, then turned off so the cell stays out of
            // the tab order.
            this.IsTabStop = true;
            this.Focus();
            this.IsTabStop = false;
        }

        internal bool IsBoundToDynamicObject()
        {
            // True only for a bound column whose item type is dynamic; unbound columns or a null
            // item type give false.
            return this.DataColumn != null &&
                    this.DataColumn.ItemType != null &&
                    this.DataColumn.ItemType.IsDynamic();
        }

        internal virtual void OnTapDown(Point position, int tapCount)
        {
            // A double tap raises both CellDoubleClick and row activation, which the mouse path
            // does not do.
            if (tapCount == 2)
            {             
                this.RaiseEvent(new RadRoutedEventArgs(GridViewCellBase.CellDoubleClickEvent, this));

                if (this.ParentRow != null && this.ParentDataControl != null)
                {
                    this.ParentDataControl.RaiseRowActivated(this.ParentRow, this.ParentRow);
                }
            }
        }

        internal virtual void OnTapUp(Point position)
        {
        }
    }
}
