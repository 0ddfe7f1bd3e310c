using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A control that shows a drop-down popup which others may close.
    /// </summary>
    public interface IPopupHost
    {
        void Close();
    }

    /// <summary>
    /// A control whose popup asks it whether to close when keyboard focus moves within the popup.
    /// </summary>
    [Obsolete("The popup no longer closes itself on keyboard focus changes; kept for controls that still implement it.")]
    public interface IPopupWrapperOwner
    {
        bool ShouldCloseOnKeyboardFocusWithinChanged(UIElement eventOriginalSource);
    }

    /// <summary>
    /// A button with two parts: clicking the button part clicks the button, clicking its arrow (or Alt+Down, F4)
    /// opens the drop-down content in a popup.
    /// </summary>
    public class RadSplitButton : RadButton, IPopupHost
    {
        public static readonly DependencyProperty DropDownContentProperty =
            DependencyProperty.Register("DropDownContent", typeof(object), typeof(RadSplitButton), new PropertyMetadata(null, OnDropDownContentChanged));

        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register("IsOpen", typeof(bool), typeof(RadSplitButton), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsOpenChanged));

        public static readonly DependencyProperty DropDownPlacementProperty =
            DependencyProperty.Register("DropDownPlacement", typeof(PlacementMode), typeof(RadSplitButton), new PropertyMetadata(PlacementMode.Bottom, OnDropDownPlacementChanged));

        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(RadSplitButton), new PropertyMetadata(new CornerRadius()));

        public static readonly RoutedEvent DropDownOpeningEvent =
            EventManager.RegisterRoutedEvent("DropDownOpening", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RadSplitButton));

        public static readonly RoutedEvent DropDownOpenedEvent =
            EventManager.RegisterRoutedEvent("DropDownOpened", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RadSplitButton));

        public static readonly RoutedEvent DropDownClosedEvent =
            EventManager.RegisterRoutedEvent("DropDownClosed", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RadSplitButton));

        public RadSplitButton()
        {
            this.DropDownPopup = new Popup { PlacementTarget = this, Placement = PlacementMode.Bottom, StaysOpen = false };
            this.DropDownPopup.Closed += (s, e) => this.IsOpen = false;
        }

        public event RoutedEventHandler DropDownOpening
        {
            add { this.AddHandler(DropDownOpeningEvent, value); }
            remove { this.RemoveHandler(DropDownOpeningEvent, value); }
        }

        public event RoutedEventHandler DropDownOpened
        {
            add { this.AddHandler(DropDownOpenedEvent, value); }
            remove { this.RemoveHandler(DropDownOpenedEvent, value); }
        }

        public event RoutedEventHandler DropDownClosed
        {
            add { this.AddHandler(DropDownClosedEvent, value); }
            remove { this.RemoveHandler(DropDownClosedEvent, value); }
        }

        public object DropDownContent
        {
            get { return this.GetValue(DropDownContentProperty); }
            set { this.SetValue(DropDownContentProperty, value); }
        }

        public bool IsOpen
        {
            get { return (bool)this.GetValue(IsOpenProperty); }
            set { this.SetValue(IsOpenProperty, value); }
        }

        public PlacementMode DropDownPlacement
        {
            get { return (PlacementMode)this.GetValue(DropDownPlacementProperty); }
            set { this.SetValue(DropDownPlacementProperty, value); }
        }

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)this.GetValue(CornerRadiusProperty); }
            set { this.SetValue(CornerRadiusProperty, value); }
        }

        /// <summary>
        /// The popup that shows the drop-down content.
        /// </summary>
        public Popup DropDownPopup { get; private set; }

        /// <summary>
        /// Places the popup relative to another element than the button.
        /// </summary>
        public void SetPopupPlacementTarget(UIElement target)
        {
            this.DropDownPopup.PlacementTarget = target ?? this;
        }

        void IPopupHost.Close()
        {
            this.IsOpen = false;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            bool altDown = e.Key == Key.System && e.SystemKey == Key.Down;
            if (altDown || e.Key == Key.F4)
            {
                this.IsOpen = !this.IsOpen;
                e.Handled = true;
                return;
            }

            base.OnKeyDown(e);
        }

        private static void OnDropDownContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadSplitButton button = (RadSplitButton)d;
            button.DropDownPopup.Child = e.NewValue as UIElement ?? new ContentPresenter { Content = e.NewValue };
        }

        private static void OnDropDownPlacementChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadSplitButton)d).DropDownPopup.Placement = (PlacementMode)e.NewValue;
        }

        private static void OnIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadSplitButton button = (RadSplitButton)d;
            bool isOpen = (bool)e.NewValue;
            if (isOpen)
            {
                // Opening handlers may still move or resize the popup before it shows.
                button.RaiseEvent(new RadRoutedEventArgs(DropDownOpeningEvent, button));
            }

            button.DropDownPopup.IsOpen = isOpen;
            button.RaiseEvent(new RadRoutedEventArgs(isOpen ? DropDownOpenedEvent : DropDownClosedEvent, button));
        }
    }

    /// <summary>
    /// A radio button: checking it unchecks the others of its group.
    /// </summary>
    public class RadRadioButton : RadioButton
    {
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(RadRadioButton), new PropertyMetadata(new CornerRadius()));

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)this.GetValue(CornerRadiusProperty); }
            set { this.SetValue(CornerRadiusProperty, value); }
        }
    }
}
