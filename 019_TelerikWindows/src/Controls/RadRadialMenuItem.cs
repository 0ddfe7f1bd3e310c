using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.RadialMenu;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The data of a radial menu item, as an items source gives it (the menu binds an item's container to these members).
    /// </summary>
    public interface IRadialMenuItem
    {
        object Header { get; set; }

        object IconContent { get; set; }

        object ToolTipContent { get; set; }

        bool IsSelected { get; set; }

        string GroupName { get; set; }

        Brush ContentSectorBackground { get; set; }

        bool CanUserSelect { get; set; }

        IEnumerable<IRadialMenuItem> ItemsSource { get; set; }

        ICommand Command { get; set; }

        IInputElement CommandTarget { get; set; }

        object CommandParameter { get; set; }
    }

    /// <summary>
    /// An item of a radial menu: one segment of its ring. An item with child items leads to the next level of the
    /// menu; a selectable item toggles (within its GroupName only one item is selected); clicking runs its command.
    /// </summary>
    public class RadRadialMenuItem : FrameworkElement, IRadialMenuItem, ICommandSource
    {
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(RadRadialMenuItem), new PropertyMetadata(null));

        public static readonly DependencyProperty IconContentProperty =
            DependencyProperty.Register("IconContent", typeof(object), typeof(RadRadialMenuItem), new PropertyMetadata(null));

        public static readonly DependencyProperty ToolTipContentProperty =
            DependencyProperty.Register("ToolTipContent", typeof(object), typeof(RadRadialMenuItem), new PropertyMetadata(null));

        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(RadRadialMenuItem), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsSelectedChanged));

        public static readonly DependencyProperty GroupNameProperty =
            DependencyProperty.Register("GroupName", typeof(string), typeof(RadRadialMenuItem), new PropertyMetadata(null));

        public static readonly DependencyProperty ContentSectorBackgroundProperty =
            DependencyProperty.Register("ContentSectorBackground", typeof(Brush), typeof(RadRadialMenuItem), new PropertyMetadata(null));

        public static readonly DependencyProperty CanUserSelectProperty =
            DependencyProperty.Register("CanUserSelect", typeof(bool), typeof(RadRadialMenuItem), new PropertyMetadata(false));

        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable<IRadialMenuItem>), typeof(RadRadialMenuItem), new PropertyMetadata(null, OnItemsSourceChanged));

        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(RadRadialMenuItem), new PropertyMetadata(null, OnCommandChanged));

        public static readonly DependencyProperty CommandTargetProperty =
            DependencyProperty.Register("CommandTarget", typeof(IInputElement), typeof(RadRadialMenuItem), new PropertyMetadata(null));

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register("CommandParameter", typeof(object), typeof(RadRadialMenuItem), new PropertyMetadata(null));

        /// <summary>
        /// Raised when the item is clicked.
        /// </summary>
        public static readonly RoutedEvent ClickEvent =
            EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(RadRadialMenuItem));

        private RadRadialMenu menu;

        public RadRadialMenuItem()
        {
            this.ChildItems = new ObservableCollection<RadRadialMenuItem>();
            this.ChildItems.CollectionChanged += this.OnChildItemsChanged;
        }

        public event RadRoutedEventHandler Click
        {
            add { this.AddHandler(ClickEvent, value); }
            remove { this.RemoveHandler(ClickEvent, value); }
        }

        public object Header
        {
            get { return this.GetValue(HeaderProperty); }
            set { this.SetValue(HeaderProperty, value); }
        }

        public object IconContent
        {
            get { return this.GetValue(IconContentProperty); }
            set { this.SetValue(IconContentProperty, value); }
        }

        public object ToolTipContent
        {
            get { return this.GetValue(ToolTipContentProperty); }
            set { this.SetValue(ToolTipContentProperty, value); }
        }

        public bool IsSelected
        {
            get { return (bool)this.GetValue(IsSelectedProperty); }
            set { this.SetValue(IsSelectedProperty, value); }
        }

        public string GroupName
        {
            get { return (string)this.GetValue(GroupNameProperty); }
            set { this.SetValue(GroupNameProperty, value); }
        }

        public Brush ContentSectorBackground
        {
            get { return (Brush)this.GetValue(ContentSectorBackgroundProperty); }
            set { this.SetValue(ContentSectorBackgroundProperty, value); }
        }

        public bool CanUserSelect
        {
            get { return (bool)this.GetValue(CanUserSelectProperty); }
            set { this.SetValue(CanUserSelectProperty, value); }
        }

        public IEnumerable<IRadialMenuItem> ItemsSource
        {
            get { return (IEnumerable<IRadialMenuItem>)this.GetValue(ItemsSourceProperty); }
            set { this.SetValue(ItemsSourceProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand)this.GetValue(CommandProperty); }
            set { this.SetValue(CommandProperty, value); }
        }

        public IInputElement CommandTarget
        {
            get { return (IInputElement)this.GetValue(CommandTargetProperty); }
            set { this.SetValue(CommandTargetProperty, value); }
        }

        public object CommandParameter
        {
            get { return this.GetValue(CommandParameterProperty); }
            set { this.SetValue(CommandParameterProperty, value); }
        }

        /// <summary>
        /// The items of the next level.
        /// </summary>
        public ObservableCollection<RadRadialMenuItem> ChildItems { get; private set; }

        /// <summary>
        /// The item whose child the item is; null for an item of the first level.
        /// </summary>
        public RadRadialMenuItem ParentItem { get; internal set; }

        /// <summary>
        /// The menu the item belongs to.
        /// </summary>
        public RadRadialMenu Menu
        {
            get
            {
                return this.menu ?? (this.ParentItem != null ? this.ParentItem.Menu : null);
            }

            internal set
            {
                this.menu = value;
            }
        }

        /// <summary>
        /// Whether the item leads to a next level.
        /// </summary>
        internal bool CanNavigate
        {
            get { return this.ChildItems.Count > 0; }
        }

        /// <summary>
        /// The segment of the ring that shows the item while its level is shown.
        /// </summary>
        internal RadialSegment Segment { get; set; }

        /// <summary>
        /// A click on the item: a selectable item toggles, the command runs, Click is raised.
        /// </summary>
        internal void OnClickInternal()
        {
            if (this.CanUserSelect)
            {
                this.IsSelected = !this.IsSelected;
            }

            ICommand command = this.Command;
            if (command != null)
            {
                RoutedCommand routedCommand = command as RoutedCommand;
                IInputElement target = this.CommandTarget ?? (this.Menu != null ? this.Menu.TargetElement : null);
                if (routedCommand != null)
                {
                    if (routedCommand.CanExecute(this.CommandParameter, target))
                    {
                        routedCommand.Execute(this.CommandParameter, target);
                    }
                }
                else if (command.CanExecute(this.CommandParameter))
                {
                    command.Execute(this.CommandParameter);
                }
            }

            this.RaiseEvent(new RadRoutedEventArgs(ClickEvent, this));
        }

        /// <summary>
        /// The item is enabled while its command can run.
        /// </summary>
        internal void UpdateCanExecute()
        {
            ICommand command = this.Command;
            if (command == null)
            {
                this.ClearValue(IsEnabledProperty);
                return;
            }

            RoutedCommand routedCommand = command as RoutedCommand;
            IInputElement target = this.CommandTarget ?? (this.Menu != null ? this.Menu.TargetElement : null);
            this.IsEnabled = routedCommand != null ? routedCommand.CanExecute(this.CommandParameter, target) : command.CanExecute(this.CommandParameter);
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (AutomationManager.AutomationMode == AutomationMode.Disabled)
            {
                return null;
            }

            return new RadRadialMenuItemAutomationPeer(this);
        }

        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadRadialMenuItem item = (RadRadialMenuItem)d;
            if ((bool)e.NewValue && !string.IsNullOrEmpty(item.GroupName))
            {
                IEnumerable<RadRadialMenuItem> siblings = item.ParentItem != null ? item.ParentItem.ChildItems : (item.Menu != null ? item.Menu.Items : Enumerable.Empty<RadRadialMenuItem>());
                foreach (RadRadialMenuItem sibling in siblings.Where(s => s != item && s.GroupName == item.GroupName && s.IsSelected).ToList())
                {
                    sibling.IsSelected = false;
                }
            }

            if (item.Menu != null)
            {
                item.Menu.VisualstateService.UpdateItemSelectionState(item);
                item.Menu.OnSelectionChanged(item);
            }
        }

        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadRadialMenuItem item = (RadRadialMenuItem)d;
            if (item.Menu == null)
            {
                return;
            }

            RadialItemsSourceHelper.ClearMenuItemCollectionAndGeneratedItems(item.Menu, item.ChildItems, e.OldValue as IEnumerable<IRadialMenuItem>);
            RadialItemsSourceHelper.AddItemsFromItemsSource(item.Menu, item.ChildItems, e.NewValue as IEnumerable<IRadialMenuItem>);
        }

        private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadRadialMenuItem item = (RadRadialMenuItem)d;
            ICommand oldCommand = e.OldValue as ICommand;
            if (oldCommand != null)
            {
                oldCommand.CanExecuteChanged -= item.OnCanExecuteChanged;
            }

            ICommand newCommand = e.NewValue as ICommand;
            if (newCommand != null)
            {
                newCommand.CanExecuteChanged += item.OnCanExecuteChanged;
            }

            item.UpdateCanExecute();
        }

        private void OnCanExecuteChanged(object sender, EventArgs e)
        {
            this.UpdateCanExecute();
        }

        private void OnChildItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (RadRadialMenuItem child in e.NewItems)
                {
                    child.ParentItem = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (RadRadialMenuItem child in e.OldItems)
                {
                    if (child.ParentItem == this)
                    {
                        child.ParentItem = null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Data of the PreviewToolTipOpen event: where the tool tip of the item opens; handling it keeps it closed.
    /// </summary>
    public class MenuToolTipEventArgs : RadRoutedEventArgs
    {
        public MenuToolTipEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }

        public PlacementMode Placement { get; set; }

        public double HorizontalOffset { get; set; }

        public double VerticalOffset { get; set; }

        public double OuterRadius { get; set; }
    }

    /// <summary>
    /// Data of the radial menu's SelectionChanged event: the item whose selection changed.
    /// </summary>
    public class MenuSelectionChangedEventArgs : EventArgs
    {
        public RadRadialMenuItem Item { get; set; }
    }
}
