using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// The cell of a data item in a column: its value, its editor while in edit mode, its
    /// selection, current and validity state.
    /// </summary>
    public partial class GridViewCell
    {
        public static readonly DependencyProperty IsCurrentProperty =
            DependencyProperty.Register("IsCurrent", typeof(bool), typeof(GridViewCell), new PropertyMetadata(false, (d, e) => ((GridViewCell)d).OnIsCurrentChanged((bool)e.NewValue)));

        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(GridViewCell), new PropertyMetadata(false, (d, e) => ((GridViewCell)d).ChangeVisualState(true)));

        public static readonly DependencyProperty IsHighlightedProperty =
            DependencyProperty.Register("IsHighlighted", typeof(bool), typeof(GridViewCell), new PropertyMetadata(false));

        public static readonly DependencyProperty IsInEditModeProperty =
            DependencyProperty.Register("IsInEditMode", typeof(bool), typeof(GridViewCell), new PropertyMetadata(false, (d, e) => ((GridViewCell)d).OnIsInEditModeChanged((bool)e.NewValue)));

        public static readonly DependencyProperty IsValidProperty =
            DependencyProperty.Register("IsValid", typeof(bool), typeof(GridViewCell), new PropertyMetadata(true, (d, e) => ((GridViewCell)d).OnIsValidChanged()));

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(object), typeof(GridViewCell), new PropertyMetadata(null));

        public static readonly DependencyProperty ErrorsProperty =
            DependencyProperty.Register("Errors", typeof(IEnumerable), typeof(GridViewCell), new PropertyMetadata(null));

        private object originalToolTip;
        private bool hasOriginalToolTip;

        public GridViewCell()
        {
            this.Loaded += this.OnCellLoaded;
            this.Unloaded += this.OnCellUnloaded;
        }

        public bool IsCurrent
        {
            get { return (bool)this.GetValue(IsCurrentProperty); }
            set { this.SetValue(IsCurrentProperty, value); }
        }

        public bool IsSelected
        {
            get { return (bool)this.GetValue(IsSelectedProperty); }
            set { this.SetValue(IsSelectedProperty, value); }
        }

        public bool IsInEditMode
        {
            get { return (bool)this.GetValue(IsInEditModeProperty); }
            set { this.SetValue(IsInEditModeProperty, value); }
        }

        public bool IsValid
        {
            get { return (bool)this.GetValue(IsValidProperty); }
            set { this.SetValue(IsValidProperty, value); }
        }

        /// <summary>
        /// The value of the cell's member for its item.
        /// </summary>
        public object Value
        {
            get { return this.GetValue(ValueProperty); }
            private set { this.SetValue(ValueProperty, value); }
        }

        public IEnumerable Errors
        {
            get { return (IEnumerable)this.GetValue(ErrorsProperty); }
            set { this.SetValue(ErrorsProperty, value); }
        }

        /// <summary>
        /// The value when the edit began.
        /// </summary>
        internal object OldValue { get; set; }

        internal bool CellValueIsChanged { get; set; }

        internal bool ValidationPassed { get; set; }

        internal string CellErrorMessage { get; set; }

        /// <summary>
        /// The tooltip the cell had before an error was shown on it.
        /// </summary>
        internal object ToolTipCache { get; set; }

        /// <summary>
        /// The presenter that hosts the editor while the cell is in edit mode.
        /// </summary>
        internal GridViewEditorPresenter EditorPresenter
        {
            get { return this.Content as GridViewEditorPresenter; }
        }

        /// <summary>
        /// False while the row shows errors of its own.
        /// </summary>
        internal bool ParentRowValid
        {
            get
            {
                var row = this.ParentRow as GridViewRow;
                return row == null || row.IsValid;
            }
        }

        internal static bool AreCellsTheSame(GridViewCell cell, GridViewCellInfo cellInfo)
        {
            return cell != null && cellInfo != null && cell.Column == cellInfo.Column && object.Equals(cell.DataContext, cellInfo.Item);
        }

        /// <summary>
        /// Whether keyboard focus is on the element or inside it.
        /// </summary>
        internal static bool FocusIsInElement(UIElement element)
        {
            DependencyObject focused = Keyboard.FocusedElement as DependencyObject;
            while (focused != null)
            {
                if (focused == element)
                {
                    return true;
                }

                focused = VisualTreeHelper.GetParent(focused) ?? LogicalTreeHelper.GetParent(focused);
            }

            return false;
        }

        /// <summary>
        /// The controls in the element's visual tree that can take focus, in tree order.
        /// </summary>
        internal static List<Control> GetAllChildFocusableControls(DependencyObject container)
        {
            var result = new List<Control>();
            if (container == null)
            {
                return result;
            }

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(container); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(container, i);
                Control control = child as Control;
                if (control != null && control.Focusable && control.IsEnabled && control.IsVisible)
                {
                    result.Add(control);
                }

                result.AddRange(GetAllChildFocusableControls(child));
            }

            return result;
        }

        /// <summary>
        /// Text typed on a current cell that is not in edit mode starts the edit and goes on to
        /// the column's editor.
        /// </summary>
        internal static void SendInputToColumn(GridViewColumn column, TextCompositionEventArgs e)
        {
            if (column == null || column.DataControl == null || column.DataControl.CurrentCell == null)
            {
                return;
            }

            GridViewCell cell = column.DataControl.CurrentCell;
            if (!cell.IsInEditMode)
            {
                cell.BeginEdit();
            }

            FrameworkElement editor = cell.GetEditingElement();
            if (editor != null)
            {
                column.PrepareCellForEdit(editor, e);
            }
        }

        /// <summary>
        /// Shows the item's value: the column's element for it, else the value itself.
        /// </summary>
        internal override void UpdateCellValue()
        {
            if (this.Column == null || this.IsInEditMode)
            {
                return;
            }

            this.Value = this.DataColumn != null ? this.DataColumn.GetValueForItem(this.DataContext) : this.DataContext;
            FrameworkElement element = this.Column.CreateCellElement(this, this.DataContext);
            this.Content = element != null ? (object)element : this.Column.GetCellContent(this.DataContext);
        }

        /// <summary>
        /// Ends the cell's edit, keeping the edited value (false when the grid's validation refuses it).
        /// </summary>
        public bool CommitEdit()
        {
            GridViewDataControl grid = this.ParentDataControl;
            if (grid == null)
            {
                this.IsInEditMode = false;
                return true;
            }

            return grid.CommitCellEdit(this, false);
        }

        public void BeginEdit()
        {
            GridViewDataControl grid = this.ParentDataControl;
            if (grid == null)
            {
                this.IsInEditMode = true;
                return;
            }

            grid.CurrentCellInfo = new GridViewCellInfo(this);
            grid.BeginEdit();
        }

        /// <summary>
        /// Shows the column's editor in edit mode and the value otherwise.
        /// </summary>
        internal void ToggleEditor()
        {
            if (this.IsInEditMode && this.Column != null)
            {
                FrameworkElement editor = this.Column.CreateCellEditElement(this, this.DataContext);
                var presenter = new GridViewEditorPresenter { Content = editor };
                this.Content = presenter;
                GridViewDataControl grid = this.ParentDataControl;
                GridViewPreparingCellForEditEventArgs args = grid != null ? grid.RaisePreparingCellForEdit(editor) : null;
                this.Column.PrepareCellForEdit(editor, null);
                if (grid != null)
                {
                    grid.RaisePreparedCellForEdit(args);
                }
            }
            else
            {
                this.UpdateCellValue();
            }
        }

        internal FrameworkElement GetEditingElement()
        {
            var presenter = this.EditorPresenter;
            return presenter != null ? presenter.Content as FrameworkElement : null;
        }

        /// <summary>
        /// The editor's value as the member's type; false when it can't be converted.
        /// </summary>
        internal bool TryConvertValueFromEditor(out object value)
        {
            value = this.GetNewValueFromEditor();
            if (this.DataColumn == null || this.DataColumn.ItemPropertyInfo == null || value == null)
            {
                return true;
            }

            Type type = Nullable.GetUnderlyingType(this.DataColumn.ItemPropertyInfo.PropertyType) ?? this.DataColumn.ItemPropertyInfo.PropertyType;
            if (type.IsInstanceOfType(value))
            {
                return true;
            }

            try
            {
                TypeConverter converter = TypeDescriptor.GetConverter(type);
                value = converter.CanConvertFrom(value.GetType()) ? converter.ConvertFrom(null, System.Globalization.CultureInfo.CurrentCulture, value) : Convert.ChangeType(value, type, System.Globalization.CultureInfo.CurrentCulture);
                return true;
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is NotSupportedException || ex is OverflowException || ex is ArgumentException)
            {
                return false;
            }
        }

        /// <summary>
        /// The raw value of the editor: a text box's text, a toggle's state, a selector's value,
        /// else the editor's data context.
        /// </summary>
        internal object GetNewValueFromEditor()
        {
            FrameworkElement editor = this.GetEditingElement();
            if (editor is TextBox)
            {
                return ((TextBox)editor).Text;
            }

            if (editor is System.Windows.Controls.Primitives.ToggleButton)
            {
                return ((System.Windows.Controls.Primitives.ToggleButton)editor).IsChecked;
            }

            if (editor is System.Windows.Controls.Primitives.Selector)
            {
                var selector = (System.Windows.Controls.Primitives.Selector)editor;
                return string.IsNullOrEmpty(selector.SelectedValuePath) ? selector.SelectedItem : selector.SelectedValue;
            }

            return editor != null ? this.Value : null;
        }

        /// <summary>
        /// Writes the editor's value to the item's member and returns the member's errors.
        /// </summary>
        internal IList<string> UpdateSourceWithEditorValue()
        {
            object value;
            if (this.DataColumn != null && this.TryConvertValueFromEditor(out value))
            {
                this.DataColumn.SetPropertyValue(this.DataContext, value);
            }

            return this.GetDataErrors();
        }

        /// <summary>
        /// The errors the item reports for the cell's member.
        /// </summary>
        internal IList<string> GetDataErrors()
        {
            if (this.DataColumn == null || this.DataContext == null)
            {
                return new List<string>();
            }

            GridViewDataControl grid = this.ParentDataControl;
            GridViewValidationType type = grid != null ? grid.ValidationType : GridViewValidationType.Default;
            return GridViewBoundColumnBase.GetDataErrorValidationErrors(this.DataContext, this.DataColumn.GetDataMemberName(), type).ToList();
        }

        internal bool HasErrors()
        {
            return this.Errors != null && this.Errors.Cast<object>().Any();
        }

        internal bool CanCommitEdit()
        {
            return this.Column == null || !this.Column.IsReadOnly;
        }

        internal void UpdateIsValidState()
        {
            IList<string> errors = this.GetDataErrors();
            this.Errors = errors.Count > 0 ? errors : null;
            this.IsValid = errors.Count == 0;
        }

        internal void RaiseCellEditEndedEvent(GridViewEditAction editAction)
        {
            GridViewDataControl grid = this.ParentDataControl;
            if (grid != null)
            {
                grid.RaiseEvent(new GridViewCellEditEndedEventArgs(GridViewDataControl.CellEditEndedEvent, this, editAction)
                {
                    EditingElement = this.GetEditingElement(),
                    OldData = this.OldValue,
                    NewData = this.Value
                });
            }
        }

        /// <summary>
        /// Focus left the grid while the cell was editing: the edit is committed or cancelled as
        /// the grid's ActionOnLostFocus says.
        /// </summary>
        internal void HandlePendingEditOnLostFocus()
        {
            GridViewDataControl grid = this.ParentDataControl;
            if (grid == null || !this.IsInEditMode)
            {
                return;
            }

            if (grid.ActionOnLostFocus == ActionOnLostFocus.CommitEdit)
            {
                grid.CommitEdit();
            }
            else if (grid.ActionOnLostFocus == ActionOnLostFocus.CancelEdit)
            {
                grid.CancelEdit();
            }
        }

        /// <summary>
        /// The grid's edit triggers (the default ones outside a grid).
        /// </summary>
        internal GridViewEditTriggers GetEffectiveEditTriggers()
        {
            GridViewDataControl grid = this.ParentDataControl;
            return grid != null ? grid.EditTriggers : GridViewEditTriggers.Default;
        }

        internal GridViewCellInfo GetCellInfo()
        {
            return new GridViewCellInfo(this);
        }

        /// <summary>
        /// The cell of the column for another item.
        /// </summary>
        internal GridViewCellInfo GetCellInfo(object item)
        {
            return new GridViewCellInfo(item, this.Column, this.ParentDataControl);
        }

        /// <summary>
        /// Keeps the cell's own tooltip so that an error tooltip can be taken back later.
        /// </summary>
        internal void PrepareCellToolTip()
        {
            if (!this.hasOriginalToolTip)
            {
                this.originalToolTip = ToolTipService.GetToolTip(this);
                this.hasOriginalToolTip = true;
            }
        }

        internal void RestoreOriginalToolTip()
        {
            if (this.hasOriginalToolTip)
            {
                ToolTipService.SetToolTip(this, this.originalToolTip);
            }
            else
            {
                this.ClearValue(ToolTipService.ToolTipProperty);
            }

            this.CellErrorMessage = null;
        }

        internal void SyncIsCurrent(bool isCurrent)
        {
            this.IsCurrent = isCurrent;
        }

        internal void SyncIsSelected(bool isSelected)
        {
            this.IsSelected = isSelected;
        }

        internal override void ChangeVisualState(bool useTransitions)
        {
            if (this.IsInEditMode)
            {
                GridVisualStates.GoToState(this, useTransitions, "Edited", "Normal");
            }
            else if (this.IsSelected)
            {
                GridVisualStates.GoToState(this, useTransitions, "Selected", "Normal");
            }
            else if (this.IsCurrent)
            {
                GridVisualStates.GoToState(this, useTransitions, "Current", "Normal");
            }
            else
            {
                base.ChangeVisualState(useTransitions);
            }

            GridVisualStates.GoToState(this, useTransitions, this.IsValid ? "Valid" : "InvalidUnfocused");
        }

        /// <summary>
        /// A click on the cell goes to its grid, which makes the cell current or starts the edit;
        /// touch input reaches the grid through OnTapDown instead.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            GridViewDataControl grid = this.ParentDataControl;
            if (grid != null && !Telerik.Windows.Input.Touch.TouchManager.IsTouchInput(e.StylusDevice, this, e.OriginalSource as UIElement))
            {
                grid.OnCellMouseDown(this, e);
            }
        }

        internal override void OnTapDown(Point position, int tapCount)
        {
            GridViewDataControl grid = this.ParentDataControl;
            if (grid != null)
            {
                grid.OnTapDown(this, position, tapCount);
            }

            base.OnTapDown(position, tapCount);
        }

        private void OnCellLoaded(object sender, RoutedEventArgs e)
        {
            GridViewDataControl grid = this.ParentDataControl;
            if (grid != null)
            {
                grid.RaiseCellLoaded(new CellEventArgs(this));
            }
        }

        private void OnCellUnloaded(object sender, RoutedEventArgs e)
        {
            GridViewDataControl grid = this.ParentDataControl;
            if (grid != null)
            {
                grid.RaiseCellUnloaded(new CellEventArgs(this));
            }
        }

        /// <summary>
        /// A cell made current (by a click or tap) becomes the grid's current cell; it turns back
        /// when the grid keeps the current cell (an edit that can't be committed).
        /// </summary>
        private void OnIsCurrentChanged(bool newValue)
        {
            GridViewDataControl grid = this.ParentDataControl;
            if (newValue && grid != null && !AreCellsTheSame(this, grid.CurrentCellInfo))
            {
                grid.CurrentCellInfo = new GridViewCellInfo(this);
                this.IsCurrent = AreCellsTheSame(this, grid.CurrentCellInfo);
            }

            this.ChangeVisualState(true);
        }

        private void OnIsInEditModeChanged(bool newValue)
        {
            GridViewDataControl grid = this.ParentDataControl;
            if (grid != null)
            {
                grid.OnCellEditModeChanged(this, newValue);
            }
            else
            {
                this.ToggleEditor();
            }
        }

        private void OnIsValidChanged()
        {
            var row = this.ParentRow as GridViewRow;
            if (row != null && !this.IsValid)
            {
                row.HasInvalidCells = true;
            }

            this.ChangeVisualState(true);
        }
    }

    /// <summary>
    /// Hosts a cell's editor and shows whether its content is valid, with the error message.
    /// </summary>
    public class GridViewEditorPresenter : ContentControl
    {
        public static readonly DependencyProperty IsContentValidProperty =
            DependencyProperty.Register("IsContentValid", typeof(bool), typeof(GridViewEditorPresenter), new PropertyMetadata(true));

        public static readonly DependencyProperty ErrorMessageProperty =
            DependencyProperty.Register("ErrorMessage", typeof(string), typeof(GridViewEditorPresenter), new PropertyMetadata(null));

        public bool IsContentValid
        {
            get { return (bool)this.GetValue(IsContentValidProperty); }
            set { this.SetValue(IsContentValidProperty, value); }
        }

        public string ErrorMessage
        {
            get { return (string)this.GetValue(ErrorMessageProperty); }
            set { this.SetValue(ErrorMessageProperty, value); }
        }

        internal void ChangeVisualState()
        {
            VisualStateManager.GoToState(this, this.IsContentValid ? "Valid" : "InvalidUnfocused", false);
        }
    }
}
