using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.TabControl;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The base of the suite's tab controls (the tab control, the ribbon): a WPF tab control whose containers come
    /// from GetContainer, whose content settings derived controls may override, and which reports selection changes
    /// with the suite's event data.
    /// </summary>
    public class RadTabControlBase : System.Windows.Controls.TabControl
    {
        public static readonly RoutedEvent DropDownOpenedEvent =
            EventManager.RegisterRoutedEvent("DropDownOpened", RoutingStrategy.Bubble, typeof(DropDownEventHandler), typeof(RadTabControlBase));

        public static readonly RoutedEvent DropDownClosedEvent =
            EventManager.RegisterRoutedEvent("DropDownClosed", RoutingStrategy.Bubble, typeof(DropDownEventHandler), typeof(RadTabControlBase));

        public static readonly RoutedEvent PreviewSelectionChangedEvent =
            EventManager.RegisterRoutedEvent("PreviewSelectionChanged", RoutingStrategy.Bubble, typeof(SelectionChangedEventHandler), typeof(RadTabControlBase));

        public static readonly DependencyProperty IsContentPreservedProperty =
            DependencyProperty.Register("IsContentPreserved", typeof(bool), typeof(RadTabControlBase), new PropertyMetadata(false));

        public static readonly DependencyProperty ReorderTabRowsProperty =
            DependencyProperty.Register("ReorderTabRows", typeof(bool), typeof(RadTabControlBase), new PropertyMetadata(true));

        public static readonly DependencyProperty PropagateItemDataContextToContentProperty =
            DependencyProperty.Register("PropagateItemDataContextToContent", typeof(bool), typeof(RadTabControlBase), new PropertyMetadata(true));

        private bool isRevertingSelection;
        private bool isDefaultSelectionSuppressed;

        public RadTabControlBase()
        {
            this.IsDefaultItemSelected = true;
        }

        /// <summary>
        /// Occurs before the selected tab changes; handling it keeps the old tab selected.
        /// </summary>
        public event SelectionChangedEventHandler PreviewSelectionChanged
        {
            add { this.AddHandler(PreviewSelectionChangedEvent, value); }
            remove { this.RemoveHandler(PreviewSelectionChangedEvent, value); }
        }

        /// <summary>
        /// Occurs when the drop-down list of the tabs opens.
        /// </summary>
        public virtual event DropDownEventHandler DropDownOpened
        {
            add { this.AddHandler(DropDownOpenedEvent, value); }
            remove { this.RemoveHandler(DropDownOpenedEvent, value); }
        }

        /// <summary>
        /// Occurs when the drop-down list of the tabs closes.
        /// </summary>
        public virtual event DropDownEventHandler DropDownClosed
        {
            add { this.AddHandler(DropDownClosedEvent, value); }
            remove { this.RemoveHandler(DropDownClosedEvent, value); }
        }

        public new virtual DataTemplate ContentTemplate
        {
            get { return base.ContentTemplate; }
            set { base.ContentTemplate = value; }
        }

        public new virtual DataTemplateSelector ContentTemplateSelector
        {
            get { return base.ContentTemplateSelector; }
            set { base.ContentTemplateSelector = value; }
        }

        /// <summary>
        /// The template of the shown content; setting it sets the template of every tab's content.
        /// </summary>
        public new virtual DataTemplate SelectedContentTemplate
        {
            get { return base.SelectedContentTemplate; }
            set { base.ContentTemplate = value; }
        }

        /// <summary>
        /// The template selector of the shown content; setting it sets the selector of every tab's content.
        /// </summary>
        public new virtual DataTemplateSelector SelectedContentTemplateSelector
        {
            get { return base.SelectedContentTemplateSelector; }
            set { base.ContentTemplateSelector = value; }
        }

        /// <summary>
        /// The shown content: always the selected tab's, so a value set here is not kept.
        /// </summary>
        public new virtual object SelectedContent
        {
            get { return base.SelectedContent; }
            set { }
        }

        /// <summary>
        /// Whether the contents of the tabs not shown are kept alive.
        /// </summary>
        public virtual bool IsContentPreserved
        {
            get { return (bool)this.GetValue(IsContentPreservedProperty); }
            set { this.SetValue(IsContentPreservedProperty, value); }
        }

        /// <summary>
        /// Whether the row of the selected tab moves next to the content when the tabs wrap into rows.
        /// </summary>
        public virtual bool ReorderTabRows
        {
            get { return (bool)this.GetValue(ReorderTabRowsProperty); }
            set { this.SetValue(ReorderTabRowsProperty, value); }
        }

        /// <summary>
        /// While set, the content template is not applied again when the selection changes.
        /// </summary>
        public virtual bool SupressSelectedContentTemplateReapplying { get; set; }

        /// <summary>
        /// Whether the selected tab's data context goes to its content when the content has none.
        /// </summary>
        public bool PropagateItemDataContextToContent
        {
            get { return (bool)this.GetValue(PropagateItemDataContextToContentProperty); }
            set { this.SetValue(PropagateItemDataContextToContentProperty, value); }
        }

        /// <summary>
        /// Whether more than one tab may be selected; the tab controls select one.
        /// </summary>
        protected bool CanSelectMultipleItems { get; set; }

        /// <summary>
        /// Whether the control selects its first tab while none is selected (the default); derived controls that make
        /// the first selection themselves turn it off.
        /// </summary>
        protected bool IsDefaultItemSelected { get; set; }

        /// <summary>
        /// The element of the template that shows the selected tab's content.
        /// </summary>
        internal virtual FrameworkElement GetCurrentContentElement()
        {
            return this.GetTemplateChild("PART_SelectedContentHost") as FrameworkElement;
        }

        protected override void OnInitialized(EventArgs e)
        {
            this.RunSuppressingDefaultSelection(() => base.OnInitialized(e));
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            this.RunSuppressingDefaultSelection(() => base.OnItemsChanged(e));
        }

        /// <summary>
        /// A new container for an item.
        /// </summary>
        protected virtual IRadTabItem GetContainer()
        {
            return new RadTabItem();
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return (DependencyObject)this.GetContainer();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is IRadTabItem;
        }

        /// <summary>
        /// Runs a step of the WPF tab control that selects the first tab when none is selected; without
        /// IsDefaultItemSelected that selection is taken back unreported.
        /// </summary>
        private void RunSuppressingDefaultSelection(Action step)
        {
            if (this.IsDefaultItemSelected || this.SelectedIndex != -1)
            {
                step();
                return;
            }

            this.isDefaultSelectionSuppressed = true;
            try
            {
                step();
                if (this.SelectedIndex != -1)
                {
                    this.SetCurrentValue(SelectedIndexProperty, -1);
                }
            }
            finally
            {
                this.isDefaultSelectionSuppressed = false;
            }
        }

        protected sealed override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            if (this.isRevertingSelection || this.isDefaultSelectionSuppressed)
            {
                return;
            }

            SelectionChangedEventArgs preview = new SelectionChangedEventArgs(PreviewSelectionChangedEvent, e.RemovedItems, e.AddedItems);
            this.RaiseEvent(preview);
            if (preview.Handled)
            {
                // A handled preview puts the previous tab back without reporting either change.
                this.isRevertingSelection = true;
                try
                {
                    this.SelectedItem = e.RemovedItems.Count > 0 ? e.RemovedItems[0] : null;
                }
                finally
                {
                    this.isRevertingSelection = false;
                }

                return;
            }

            this.OnSelectionChanged(new RadSelectionChangedEventArgs(e.RoutedEvent, e.RemovedItems, e.AddedItems));
        }

        /// <summary>
        /// Called when the selected tab changes; raises SelectionChanged.
        /// </summary>
        protected virtual void OnSelectionChanged(RadSelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
        }
    }
}

namespace Telerik.Windows.Controls.TabControl
{
    /// <summary>
    /// A container of a tab of the suite's tab controls.
    /// </summary>
    public interface IRadTabItem
    {
    }

    /// <summary>
    /// Handles the opening and closing of a tab control's drop-down list.
    /// </summary>
    public delegate void DropDownEventHandler(object sender, DropDownEventArgs e);

    /// <summary>
    /// Data of the drop-down events of a tab control.
    /// </summary>
    public class DropDownEventArgs : RadRoutedEventArgs
    {
        public DropDownEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }
    }
}

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// How the tabs line up along the tab strip.
    /// </summary>
    public enum TabStripAlign
    {
        Left,
        Center,
        Right,
        Justify
    }

    /// <summary>
    /// What the tab strip does with tabs that do not fit.
    /// </summary>
    public enum TabOverflowMode
    {
        Scroll,
        Wrap
    }

    /// <summary>
    /// The step by which the tab strip scrolls.
    /// </summary>
    public enum TabControlScrollMode
    {
        Pixel,
        Item,
        Viewport
    }

    /// <summary>
    /// When the drop-down list of the tabs is shown.
    /// </summary>
    public enum TabControlDropDownDisplayMode
    {
        Visible,
        Collapsed,
        WhenNeeded
    }
}
