using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// An item of the grid's control panel: its content and the content of its button, each
    /// made from its template when not given.
    /// </summary>
    public class ControlPanelItem : IControlPanelItem
    {
        public object Content { get; set; }

        public object ButtonContent { get; set; }

        public DataTemplate ContentTemplate { get; set; }

        public DataTemplate ButtonContentTemplate { get; set; }

        internal void LoadTemplates()
        {
            if (this.Content == null && this.ContentTemplate != null)
            {
                this.Content = this.ContentTemplate.LoadContent();
            }

            if (this.ButtonContent == null && this.ButtonContentTemplate != null)
            {
                this.ButtonContent = this.ButtonContentTemplate.LoadContent();
            }
        }
    }

    /// <summary>
    /// A key that moves or extends the selection.
    /// </summary>
    public class SelectionKeyEventArgs : RoutedEventArgs
    {
        public SelectionKeyEventArgs(RoutedEvent routedEvent, Key key)
            : base(routedEvent)
        {
            this.Key = key;
        }

        public Key Key { get; private set; }
    }

    /// <summary>
    /// Row items of the flat list: header, footer and null placeholders compare by value, data
    /// items by reference (two equal items are still two rows).
    /// </summary>
    internal class RowItemComparer<T> : IEqualityComparer<T>
    {
        public bool Equals(T x, T y)
        {
            if (x is GroupRowItem || x is NullItem)
            {
                return object.Equals(x, y);
            }

            return object.ReferenceEquals(x, y);
        }

        public int GetHashCode(T obj)
        {
            if (obj is GroupRowItem || obj is NullItem)
            {
                return obj.GetHashCode();
            }

            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
        }
    }

    /// <summary>
    /// Content of a scroll viewer that knows whether an element of it is in the viewport.
    /// </summary>
    public interface IScrollContentElement
    {
        bool IsInViewport(GridViewVirtualizingPanel panel, UIElement element);
    }

    /// <summary>
    /// The base of the footer cells: the aggregate results they show.
    /// </summary>
    public abstract class GridViewFooterCellBase : GridViewCellBase
    {
        public static readonly DependencyProperty AggregateResultsProperty =
            DependencyProperty.Register("AggregateResults", typeof(AggregateResultCollection), typeof(GridViewFooterCellBase), new PropertyMetadata(null));

        public AggregateResultCollection AggregateResults
        {
            get { return (AggregateResultCollection)this.GetValue(AggregateResultsProperty); }
            set { this.SetValue(AggregateResultsProperty, value); }
        }

        /// <summary>
        /// The cell shows nothing until it is prepared for a column again.
        /// </summary>
        internal void Clear(GridViewColumn column)
        {
            this.ClearValue(AggregateResultsProperty);
            this.ClearValue(ContentProperty);
        }
    }

    public abstract partial class GridViewRowItem
    {
        public static readonly DependencyProperty RowIndicatorVisibilityProperty =
            DependencyProperty.Register("RowIndicatorVisibility", typeof(Visibility), typeof(GridViewRowItem), new PropertyMetadata(Visibility.Visible));

        public Visibility RowIndicatorVisibility
        {
            get { return (Visibility)this.GetValue(RowIndicatorVisibilityProperty); }
            set { this.SetValue(RowIndicatorVisibilityProperty, value); }
        }
    }

    /// <summary>
    /// The commands a key runs in the grid: arrows, Tab, Home/End and the page keys move the
    /// current cell (Shift extends the selection), Enter commits and moves down, Escape cancels,
    /// F2 begins editing, Delete deletes, Space selects, Ctrl+C and Ctrl+V copy and paste.
    /// </summary>
    public class DefaultKeyboardCommandProvider : IKeyboardCommandProvider
    {
        private readonly GridViewDataControl grid;

        public DefaultKeyboardCommandProvider(GridViewDataControl grid)
        {
            this.grid = grid;
        }

        public virtual IEnumerable<ICommand> ProvideCommandsForKey(Key key)
        {
            var commands = new List<ICommand>();
            bool shift = KeyboardModifiers.IsShiftDown;
            bool control = KeyboardModifiers.IsControlDown;
            switch (key)
            {
                case Key.Up:
                    commands.Add(RadGridViewCommands.MoveUp);
                    break;
                case Key.Down:
                    commands.Add(RadGridViewCommands.MoveDown);
                    break;
                case Key.Left:
                    commands.Add(RadGridViewCommands.MoveLeft);
                    break;
                case Key.Right:
                    commands.Add(RadGridViewCommands.MoveRight);
                    break;
                case Key.Tab:
                    commands.Add(shift ? RadGridViewCommands.MovePrevious : RadGridViewCommands.MoveNext);
                    break;
                case Key.Home:
                    commands.Add(control ? RadGridViewCommands.MoveTop : RadGridViewCommands.MoveHome);
                    break;
                case Key.End:
                    commands.Add(control ? RadGridViewCommands.MoveBottom : RadGridViewCommands.MoveEnd);
                    break;
                case Key.PageUp:
                    commands.Add(RadGridViewCommands.MovePageUp);
                    break;
                case Key.PageDown:
                    commands.Add(RadGridViewCommands.MovePageDown);
                    break;
                case Key.Enter:
                    commands.Add(this.grid != null && this.grid.IsInEditMode ? RadGridViewCommands.CommitEdit : RadGridViewCommands.MoveDown);
                    break;
                case Key.Escape:
                    commands.Add(RadGridViewCommands.CancelCellEdit);
                    commands.Add(RadGridViewCommands.CancelRowEdit);
                    break;
                case Key.F2:
                    commands.Add(RadGridViewCommands.BeginEdit);
                    break;
                case Key.Delete:
                    commands.Add(RadGridViewCommands.Delete);
                    break;
                case Key.Space:
                    commands.Add(RadGridViewCommands.SelectCurrentUnit);
                    break;
                case Key.C:
                    if (control)
                    {
                        commands.Add(RadGridViewCommands.Copy);
                    }

                    break;
                case Key.V:
                    if (control)
                    {
                        commands.Add(RadGridViewCommands.Paste);
                    }

                    break;
            }

            if (shift && key != Key.Tab && commands.Count > 0 && commands[0] != RadGridViewCommands.Copy && commands[0] != RadGridViewCommands.Paste)
            {
                commands.Add(RadGridViewCommands.ExtendSelectionToCurrentUnit);
            }
            else if (key == Key.Up || key == Key.Down || key == Key.PageUp || key == Key.PageDown || (control && (key == Key.Home || key == Key.End)))
            {
                commands.Add(RadGridViewCommands.SelectCurrentItem);
            }

            return commands;
        }
    }

    /// <summary>
    /// A combo box column's stored value shown as the display member of the lookup item whose
    /// selected value member equals it (the lookup item itself without a display member).
    /// </summary>
    public class LookupValueConverter : IValueConverter
    {
        private readonly GridViewComboBoxColumn column;

        public LookupValueConverter(GridViewComboBoxColumn column)
        {
            this.column = column;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object item = this.FindLookupItem(value, this.column.SelectedValueMemberPath);
            if (item == null)
            {
                return value;
            }

            return string.IsNullOrEmpty(this.column.DisplayMemberPath) ? item : BindingExpressionHelper.CreateGetValueFunc(item.GetType(), this.column.DisplayMemberPath)(item);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object item = this.FindLookupItem(value, this.column.DisplayMemberPath);
            if (item == null)
            {
                return value;
            }

            return string.IsNullOrEmpty(this.column.SelectedValueMemberPath) ? item : BindingExpressionHelper.CreateGetValueFunc(item.GetType(), this.column.SelectedValueMemberPath)(item);
        }

        private object FindLookupItem(object value, string memberPath)
        {
            IEnumerable source = this.column.ItemsSource;
            if (source == null)
            {
                return null;
            }

            foreach (object item in source)
            {
                object member = item == null || string.IsNullOrEmpty(memberPath) ? item : BindingExpressionHelper.CreateGetValueFunc(item.GetType(), memberPath)(item);
                if (object.Equals(member, value))
                {
                    return item;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// A column of check boxes that select their rows.
    /// </summary>
    public partial class GridViewSelectColumn : GridViewColumn
    {
        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            var checkBox = new CheckBox { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
            checkBox.SetBinding(ToggleButton.IsCheckedProperty, new Binding("IsSelected") { Source = cell.ParentRow, Mode = BindingMode.TwoWay });
            return checkBox;
        }
    }

    /// <summary>
    /// A column of buttons that pin their rows.
    /// </summary>
    public class GridViewPinRowColumn : GridViewColumn
    {
        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            var button = new GridViewPinButton();
            button.SetBinding(GridViewPinButton.IsPinnedProperty, new Binding("IsPinned") { Source = cell.ParentRow });
            button.Command = RadGridViewCommands.TogglePinnedRowState;
            button.CommandParameter = dataItem;
            return button;
        }
    }

    /// <summary>
    /// The view model of a filter row of the filtering control.
    /// </summary>
    public class FilterDescriptorViewModel
    {
    }

    /// <summary>
    /// The view model of the filter field in a column header.
    /// </summary>
    public class FieldFilterControlViewModel
    {
    }
}

namespace Telerik.Windows.Controls.Filtering.Editors
{
    /// <summary>
    /// The editor of a text filter value.
    /// </summary>
    public class StringFilterEditor : Control
    {
    }
}

namespace Telerik.Windows.Automation.Peers
{
    using Telerik.Windows.Controls.GridView;

    public class CommonHeaderPresenterAutomationPeer : FrameworkElementAutomationPeer
    {
        public CommonHeaderPresenterAutomationPeer(CommonHeaderPresenter owner)
            : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return "CommonHeaderPresenter";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Header;
        }
    }

    public class CommonColumnHeaderAutomationPeer : FrameworkElementAutomationPeer
    {
        public CommonColumnHeaderAutomationPeer(CommonColumnHeader owner)
            : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return "CommonColumnHeader";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.HeaderItem;
        }
    }

    public class GridViewToggleButtonAutomationPeer : ToggleButtonAutomationPeer
    {
        public GridViewToggleButtonAutomationPeer(Telerik.Windows.Controls.GridViewToggleButton owner)
            : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return "GridViewToggleButton";
        }
    }
}
