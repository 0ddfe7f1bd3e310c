using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A menu whose items are RadMenuItems.
    /// </summary>
    public class RadMenu : Menu
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadMenuItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadMenuItem;
        }
    }

    /// <summary>
    /// An item of a RadMenu or RadContextMenu; with IsSeparator it is drawn as a separator line and cannot be clicked.
    /// </summary>
    public class RadMenuItem : MenuItem
    {
        public static readonly DependencyProperty IsSeparatorProperty =
            DependencyProperty.Register("IsSeparator", typeof(bool), typeof(RadMenuItem), new PropertyMetadata(false, OnIsSeparatorChanged));

        private static readonly ControlTemplate SeparatorTemplate = new ControlTemplate(typeof(RadMenuItem)) { VisualTree = new FrameworkElementFactory(typeof(Separator)) };

        /// <summary>
        /// Raised after the item is clicked, with the suite's routed event data (its handlers take RadRoutedEventArgs).
        /// </summary>
        public static new readonly RoutedEvent ClickEvent =
            EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(RadMenuItem));

        public new event RadRoutedEventHandler Click
        {
            add { this.AddHandler(ClickEvent, value); }
            remove { this.RemoveHandler(ClickEvent, value); }
        }

        public bool IsSeparator
        {
            get { return (bool)this.GetValue(IsSeparatorProperty); }
            set { this.SetValue(IsSeparatorProperty, value); }
        }

        /// <summary>
        /// Clicks the item as the user would (key tips and other keyboard access call it).
        /// </summary>
        internal void OnClickImpl()
        {
            this.OnClick();
        }

        protected override void OnClick()
        {
            base.OnClick();
            this.RaiseEvent(new RadRoutedEventArgs(ClickEvent, this));
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadMenuItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadMenuItem;
        }

        private static void OnIsSeparatorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadMenuItem item = (RadMenuItem)d;
            if ((bool)e.NewValue)
            {
                item.Template = SeparatorTemplate;
                item.Focusable = false;
                item.IsHitTestVisible = false;
            }
            else
            {
                item.ClearValue(TemplateProperty);
                item.ClearValue(FocusableProperty);
                item.ClearValue(IsHitTestVisibleProperty);
            }
        }
    }

    /// <summary>
    /// A context menu attached to an element with RadContextMenu.ContextMenu. It remembers the element that was
    /// right-clicked, and its Opened event also bubbles up from the element it belongs to.
    /// </summary>
    public class RadContextMenu : ContextMenu
    {
        public static readonly DependencyProperty ContextMenuProperty =
            DependencyProperty.RegisterAttached("ContextMenu", typeof(RadContextMenu), typeof(RadContextMenu), new PropertyMetadata(null, OnContextMenuChanged));

        private DependencyObject clickedElement;

        public static RadContextMenu GetContextMenu(DependencyObject element)
        {
            return (RadContextMenu)element.GetValue(ContextMenuProperty);
        }

        public static void SetContextMenu(DependencyObject element, RadContextMenu value)
        {
            element.SetValue(ContextMenuProperty, value);
        }

        /// <summary>
        /// The element of type T that was right-clicked to open the menu, or its nearest ancestor of that type.
        /// </summary>
        public T GetClickedElement<T>() where T : FrameworkElement
        {
            if (this.clickedElement == null)
            {
                return null;
            }

            return this.clickedElement as T ?? this.clickedElement.ParentOfType<T>();
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadMenuItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadMenuItem;
        }

        protected override void OnOpened(RoutedEventArgs e)
        {
            base.OnOpened(e);
            UIElement target = this.PlacementTarget;
            if (target != null)
            {
                target.RaiseEvent(new RoutedEventArgs(OpenedEvent, this));
            }
        }

        private static void OnContextMenuChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement element = d as FrameworkElement;
            if (element == null)
            {
                return;
            }

            element.ContextMenuOpening -= OnTargetContextMenuOpening;
            element.ContextMenu = (RadContextMenu)e.NewValue;
            if (e.NewValue != null)
            {
                element.ContextMenuOpening += OnTargetContextMenuOpening;
            }
        }

        private static void OnTargetContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            RadContextMenu menu = GetContextMenu((DependencyObject)sender);
            if (menu != null)
            {
                menu.clickedElement = e.OriginalSource as DependencyObject ?? Mouse.DirectlyOver as DependencyObject;
            }
        }
    }
}
