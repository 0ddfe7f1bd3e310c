using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Telerik.Windows.Controls.Animation;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Where on the screen's work area the alerts of a manager stack up.
    /// </summary>
    public enum AlertScreenPosition
    {
        BottomRight,
        BottomCenter,
        BottomLeft,
        TopRight,
        TopCenter,
        TopLeft
    }

    /// <summary>
    /// A notification shown in its own small window at a corner of the screen by a RadDesktopAlertManager. It closes
    /// itself after ShowDuration milliseconds (while the mouse is not over it) when CanAutoClose is set; a click raises
    /// Click and runs its Command.
    /// </summary>
    public class RadDesktopAlert : HeaderedContentControl
    {
        public static readonly DependencyProperty ShowDurationProperty =
            DependencyProperty.Register("ShowDuration", typeof(int), typeof(RadDesktopAlert), new PropertyMetadata(5000));

        public static readonly DependencyProperty CanAutoCloseProperty =
            DependencyProperty.Register("CanAutoClose", typeof(bool), typeof(RadDesktopAlert), new PropertyMetadata(true));

        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(object), typeof(RadDesktopAlert), null);

        public static readonly DependencyProperty IconMarginProperty =
            DependencyProperty.Register("IconMargin", typeof(Thickness), typeof(RadDesktopAlert), new PropertyMetadata(new Thickness()));

        public static readonly DependencyProperty IconColumnWidthProperty =
            DependencyProperty.Register("IconColumnWidth", typeof(double), typeof(RadDesktopAlert), new PropertyMetadata(double.NaN));

        public static readonly DependencyProperty CanMoveProperty =
            DependencyProperty.Register("CanMove", typeof(bool), typeof(RadDesktopAlert), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty ShowMenuButtonProperty =
            DependencyProperty.Register("ShowMenuButton", typeof(bool), typeof(RadDesktopAlert), new PropertyMetadata(true));

        public static readonly DependencyProperty ShowCloseButtonProperty =
            DependencyProperty.Register("ShowCloseButton", typeof(bool), typeof(RadDesktopAlert), new PropertyMetadata(true));

        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(RadDesktopAlert), null);

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register("CommandParameter", typeof(object), typeof(RadDesktopAlert), null);

        public static readonly DependencyProperty MenuItemsSourceProperty =
            DependencyProperty.Register("MenuItemsSource", typeof(IEnumerable), typeof(RadDesktopAlert), null);

        public static readonly DependencyProperty MenuItemContainerStyleProperty =
            DependencyProperty.Register("MenuItemContainerStyle", typeof(Style), typeof(RadDesktopAlert), null);

        public static readonly RoutedEvent ClickEvent =
            EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(RadDesktopAlert));

        public static readonly RoutedEvent ClosedEvent =
            EventManager.RegisterRoutedEvent("Closed", RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(RadDesktopAlert));

        private DispatcherTimer closeTimer;

        public RadDesktopAlert()
        {
            this.Loaded += (s, e) => this.StartCloseTimer();
        }

        public event RadRoutedEventHandler Click
        {
            add { this.AddHandler(ClickEvent, value); }
            remove { this.RemoveHandler(ClickEvent, value); }
        }

        public event RadRoutedEventHandler Closed
        {
            add { this.AddHandler(ClosedEvent, value); }
            remove { this.RemoveHandler(ClosedEvent, value); }
        }

        /// <summary>
        /// How long (milliseconds) the alert stays before it closes itself.
        /// </summary>
        public int ShowDuration
        {
            get { return (int)this.GetValue(ShowDurationProperty); }
            set { this.SetValue(ShowDurationProperty, value); }
        }

        public bool CanAutoClose
        {
            get { return (bool)this.GetValue(CanAutoCloseProperty); }
            set { this.SetValue(CanAutoCloseProperty, value); }
        }

        public object Icon
        {
            get { return this.GetValue(IconProperty); }
            set { this.SetValue(IconProperty, value); }
        }

        public Thickness IconMargin
        {
            get { return (Thickness)this.GetValue(IconMarginProperty); }
            set { this.SetValue(IconMarginProperty, value); }
        }

        public double IconColumnWidth
        {
            get { return (double)this.GetValue(IconColumnWidthProperty); }
            set { this.SetValue(IconColumnWidthProperty, value); }
        }

        public bool CanMove
        {
            get { return (bool)this.GetValue(CanMoveProperty); }
            set { this.SetValue(CanMoveProperty, value); }
        }

        public bool ShowMenuButton
        {
            get { return (bool)this.GetValue(ShowMenuButtonProperty); }
            set { this.SetValue(ShowMenuButtonProperty, value); }
        }

        public bool ShowCloseButton
        {
            get { return (bool)this.GetValue(ShowCloseButtonProperty); }
            set { this.SetValue(ShowCloseButtonProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand)this.GetValue(CommandProperty); }
            set { this.SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return this.GetValue(CommandParameterProperty); }
            set { this.SetValue(CommandParameterProperty, value); }
        }

        public IEnumerable MenuItemsSource
        {
            get { return (IEnumerable)this.GetValue(MenuItemsSourceProperty); }
            set { this.SetValue(MenuItemsSourceProperty, value); }
        }

        public Style MenuItemContainerStyle
        {
            get { return (Style)this.GetValue(MenuItemContainerStyleProperty); }
            set { this.SetValue(MenuItemContainerStyleProperty, value); }
        }

        /// <summary>
        /// The manager that shows the alert.
        /// </summary>
        public RadDesktopAlertManager Manager { get; internal set; }

        /// <summary>
        /// Called by the manager once the alert's window has closed.
        /// </summary>
        internal void OnClosedInternal()
        {
            this.StopCloseTimer();
            this.RaiseEvent(new RadRoutedEventArgs(ClosedEvent, this));
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            this.StopCloseTimer();
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            this.StartCloseTimer();
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            this.RaiseEvent(new RadRoutedEventArgs(ClickEvent, this));
            ICommand command = this.Command;
            if (command != null && command.CanExecute(this.CommandParameter))
            {
                command.Execute(this.CommandParameter);
            }
        }

        private void StartCloseTimer()
        {
            this.StopCloseTimer();
            if (!this.CanAutoClose || this.Manager == null || this.IsMouseOver)
            {
                return;
            }

            this.closeTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(Math.Max(0, this.ShowDuration)) };
            this.closeTimer.Tick += (s, e) =>
            {
                this.StopCloseTimer();
                if (this.Manager != null)
                {
                    this.Manager.CloseAlert(this);
                }
            };
            this.closeTimer.Start();
        }

        private void StopCloseTimer()
        {
            if (this.closeTimer != null)
            {
                this.closeTimer.Stop();
                this.closeTimer = null;
            }
        }
    }

    /// <summary>
    /// What RadDesktopAlertManager.ShowAlert puts on a new alert; values left null keep the alert's defaults.
    /// </summary>
    public class DesktopAlertParameters
    {
        public object Header { get; set; }

        public object Content { get; set; }

        public int? ShowDuration { get; set; }

        public bool? CanAutoClose { get; set; }

        public object Icon { get; set; }

        public Thickness? IconMargin { get; set; }

        public double? IconColumnWidth { get; set; }

        public bool? CanMove { get; set; }

        public bool? ShowMenuButton { get; set; }

        public bool? ShowCloseButton { get; set; }

        public ICommand Command { get; set; }

        public object CommandParameter { get; set; }

        public IEnumerable MenuItemsSource { get; set; }

        public Style MenuItemContainerStyle { get; set; }

        public RadRoutedEventHandler Click { get; set; }

        public RadRoutedEventHandler Closed { get; set; }

        public Style DesktopAlertStyle { get; set; }
    }

    /// <summary>
    /// The window an alert is shown in: it does not take focus when shown, plays the manager's Show and Hide
    /// animations, and reports moves (LocationChanged) so the manager can tell alerts the user dragged away.
    /// </summary>
    public class DesktopAlertWindow : WindowBase
    {
        private readonly Dictionary<string, RadAnimation> animations = new Dictionary<string, RadAnimation>();
        private bool isHiding;

        public new event EventHandler<WindowClosedEventArgs> Closed
        {
            add { ((IWindowDragAware)this).Closed += value; }
            remove { ((IWindowDragAware)this).Closed -= value; }
        }

        /// <summary>
        /// Occurs when the window's Left or Top changes.
        /// </summary>
        public event EventHandler LocationChanged;

        public RadDesktopAlert Alert
        {
            get { return this.Content as RadDesktopAlert; }
        }

        /// <summary>
        /// Set once the user dragged the window: the manager then leaves its position alone.
        /// </summary>
        public bool HasBeenDragged { get; set; }

        /// <summary>
        /// Set while UI automation moves the window, which counts as a drag.
        /// </summary>
        internal bool LocationChangedFromPeers { get; set; }

        public void AddAnimationToSelector(RadAnimation animation, string name)
        {
            this.animations[name] = animation;
        }

        public void Show()
        {
            this.ShowWindow(false);
            this.PlayAnimation("Show", null);
        }

        /// <summary>
        /// Plays the Hide animation (when animations are on), then closes the window.
        /// </summary>
        public new void Close()
        {
            if (this.isHiding)
            {
                return;
            }

            this.isHiding = true;
            this.PlayAnimation("Hide", () =>
            {
                this.isHiding = false;
                base.Close();
            });
        }

        internal override bool ShouldActivateOnShow()
        {
            return false;
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            EventHandler<WindowClosedEventArgs> handler = ((IWindowDragAware)this).Closed;
            if (handler != null)
            {
                handler(this, new WindowClosedEventArgs());
            }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == LeftProperty || e.Property == TopProperty)
            {
                EventHandler handler = this.LocationChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        private void PlayAnimation(string name, Action completed)
        {
            RadAnimation animation;
            if (!AnimationManager.IsAnimationEnabled || !AnimationManager.GetIsAnimationEnabled(this) || !this.animations.TryGetValue(name, out animation))
            {
                if (completed != null)
                {
                    completed();
                }

                return;
            }

            Storyboard storyboard = animation.CreateAnimation(this);
            if (completed != null)
            {
                storyboard.Completed += (s, e) => completed();
            }

            storyboard.Begin();
        }
    }
}
