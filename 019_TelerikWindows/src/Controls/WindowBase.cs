using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using Telerik.Windows.Controls.InternalWindow;
using Telerik.Windows.Controls.Navigation;
using Telerik.Windows.Controls.Navigation.Positioning;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// What a window host needs from the window it shows: its owner, start location, closing and Closed handlers.
    /// </summary>
    public interface IWindowDragAware
    {
        /// <summary>
        /// The handlers of the window's Closed event.
        /// </summary>
        EventHandler<WindowClosedEventArgs> Closed { get; set; }

        WindowStartupLocation WindowStartupLocation { get; }

        DependencyObject GetOwner();

        IntPtr GetOwnerHandle();

        /// <summary>
        /// Asks the window whether it may close (its closing handlers may refuse) and closes its host if so;
        /// fromCode is false when the user is closing the native host window.
        /// </summary>
        bool TryClose(bool fromCode);
    }

    /// <summary>
    /// A window that is shown in a host (a native window, or a popup in a browser or designer) with a header,
    /// position, state and activation.
    /// </summary>
    public abstract class WindowBase : HeaderedContentControl, IWindowDragAware
    {
        public static readonly DependencyProperty LeftProperty =
            DependencyProperty.Register("Left", typeof(double), typeof(WindowBase), new PropertyMetadata(double.NaN));

        public static readonly DependencyProperty TopProperty =
            DependencyProperty.Register("Top", typeof(double), typeof(WindowBase), new PropertyMetadata(double.NaN));

        public static readonly DependencyProperty WindowStateProperty =
            DependencyProperty.Register("WindowState", typeof(WindowState), typeof(WindowBase), new PropertyMetadata(WindowState.Normal, OnWindowStatePropertyChanged));

        public static readonly DependencyProperty ResizeModeProperty =
            DependencyProperty.Register("ResizeMode", typeof(ResizeMode), typeof(WindowBase), new PropertyMetadata(ResizeMode.CanResize));

        public static readonly DependencyProperty IsTopmostProperty =
            DependencyProperty.Register("IsTopmost", typeof(bool), typeof(WindowBase), new PropertyMetadata(false));

        public static readonly DependencyProperty OwnerProperty =
            DependencyProperty.Register("Owner", typeof(ContentControl), typeof(WindowBase), null);

        public static readonly DependencyProperty CanCloseProperty =
            DependencyProperty.Register("CanClose", typeof(bool), typeof(WindowBase), new PropertyMetadata(true));

        public static readonly DependencyProperty CanMoveProperty =
            DependencyProperty.Register("CanMove", typeof(bool), typeof(WindowBase), new PropertyMetadata(true));

        public static readonly DependencyProperty CaptionHeightProperty =
            DependencyProperty.Register("CaptionHeight", typeof(double), typeof(WindowBase), new PropertyMetadata(30d));

        public static readonly DependencyProperty ResizeBorderProperty =
            DependencyProperty.Register("ResizeBorder", typeof(Thickness), typeof(WindowBase), new PropertyMetadata(new Thickness(5)));

        public static readonly DependencyProperty IsMouseOverCaptionProperty =
            DependencyProperty.Register("IsMouseOverCaption", typeof(bool), typeof(WindowBase), new PropertyMetadata(false));

        private static readonly DependencyPropertyKey IsOpenPropertyKey =
            DependencyProperty.RegisterReadOnly("IsOpen", typeof(bool), typeof(WindowBase), new PropertyMetadata(false));

        public static readonly DependencyProperty IsOpenProperty = IsOpenPropertyKey.DependencyProperty;

        private static readonly DependencyPropertyKey IsActiveWindowPropertyKey =
            DependencyProperty.RegisterReadOnly("IsActiveWindow", typeof(bool), typeof(WindowBase), new PropertyMetadata(false));

        public static readonly DependencyProperty IsActiveWindowProperty = IsActiveWindowPropertyKey.DependencyProperty;

        public static readonly DependencyProperty IsInActiveStateProperty =
            DependencyProperty.Register("IsInActiveState", typeof(bool), typeof(WindowBase), new PropertyMetadata(false));

        private PositionHelper positionHelper;

        static WindowBase()
        {
            CommandManager.RegisterClassCommandBinding(typeof(WindowBase), new CommandBinding(WindowCommands.Close, (s, e) => ((WindowBase)s).Close(), (s, e) => e.CanExecute = ((WindowBase)s).CanClose));
            CommandManager.RegisterClassCommandBinding(typeof(WindowBase), new CommandBinding(WindowCommands.Minimize, (s, e) => ((WindowBase)s).WindowState = WindowState.Minimized, (s, e) => e.CanExecute = ((WindowBase)s).ResizeMode != ResizeMode.NoResize));
            CommandManager.RegisterClassCommandBinding(typeof(WindowBase), new CommandBinding(WindowCommands.Maximize, (s, e) => ((WindowBase)s).WindowState = WindowState.Maximized, (s, e) => e.CanExecute = ((WindowBase)s).CanResize));
            CommandManager.RegisterClassCommandBinding(typeof(WindowBase), new CommandBinding(WindowCommands.Restore, (s, e) => ((WindowBase)s).WindowState = WindowState.Normal, (s, e) => e.CanExecute = ((WindowBase)s).ResizeMode != ResizeMode.NoResize));
        }

        protected WindowBase()
        {
            this.LastNormalSizeInternal = new Size(double.NaN, double.NaN);
        }

        EventHandler<WindowClosedEventArgs> IWindowDragAware.Closed { get; set; }

        /// <summary>
        /// Occurs when the window state changes.
        /// </summary>
        public event EventHandler WindowStateChanged;

        public double Left
        {
            get { return (double)this.GetValue(LeftProperty); }
            set { this.SetValue(LeftProperty, value); }
        }

        public double Top
        {
            get { return (double)this.GetValue(TopProperty); }
            set { this.SetValue(TopProperty, value); }
        }

        public WindowState WindowState
        {
            get { return (WindowState)this.GetValue(WindowStateProperty); }
            set { this.SetValue(WindowStateProperty, value); }
        }

        public ResizeMode ResizeMode
        {
            get { return (ResizeMode)this.GetValue(ResizeModeProperty); }
            set { this.SetValue(ResizeModeProperty, value); }
        }

        public bool IsTopmost
        {
            get { return (bool)this.GetValue(IsTopmostProperty); }
            set { this.SetValue(IsTopmostProperty, value); }
        }

        /// <summary>
        /// The element whose window owns this one.
        /// </summary>
        public ContentControl Owner
        {
            get { return (ContentControl)this.GetValue(OwnerProperty); }
            set { this.SetValue(OwnerProperty, value); }
        }

        public bool CanClose
        {
            get { return (bool)this.GetValue(CanCloseProperty); }
            set { this.SetValue(CanCloseProperty, value); }
        }

        public bool CanMove
        {
            get { return (bool)this.GetValue(CanMoveProperty); }
            set { this.SetValue(CanMoveProperty, value); }
        }

        public double CaptionHeight
        {
            get { return (double)this.GetValue(CaptionHeightProperty); }
            set { this.SetValue(CaptionHeightProperty, value); }
        }

        public Thickness ResizeBorder
        {
            get { return (Thickness)this.GetValue(ResizeBorderProperty); }
            set { this.SetValue(ResizeBorderProperty, value); }
        }

        public bool IsMouseOverCaption
        {
            get { return (bool)this.GetValue(IsMouseOverCaptionProperty); }
            set { this.SetValue(IsMouseOverCaptionProperty, value); }
        }

        public bool IsOpen
        {
            get { return (bool)this.GetValue(IsOpenProperty); }
            private set { this.SetValue(IsOpenPropertyKey, value); }
        }

        public bool IsActiveWindow
        {
            get { return (bool)this.GetValue(IsActiveWindowProperty); }
            private set { this.SetValue(IsActiveWindowPropertyKey, value); }
        }

        /// <summary>
        /// Whether the window looks active; it follows activation while GetShouldUpdateActiveState allows.
        /// </summary>
        public bool IsInActiveState
        {
            get { return (bool)this.GetValue(IsInActiveStateProperty); }
            set { this.SetValue(IsInActiveStateProperty, value); }
        }

        /// <summary>
        /// The host that shows the window; set on the first Show.
        /// </summary>
        internal IWindowHost Host { get; private set; }

        internal bool IsDragging { get; set; }

        internal bool IsResizing { get; set; }

        /// <summary>
        /// The size of the window when it was last in the normal state; NaN while it never left it.
        /// </summary>
        internal Size LastNormalSizeInternal { get; private set; }

        /// <summary>
        /// The host takes its size from the window: the window's own Width and Height, else its content.
        /// </summary>
        internal bool SizeToContent
        {
            get { return true; }
        }

        WindowStartupLocation IWindowDragAware.WindowStartupLocation
        {
            get { return this.GetWindowStartupLocation(); }
        }

        private bool CanResize
        {
            get { return this.ResizeMode == ResizeMode.CanResize || this.ResizeMode == ResizeMode.CanResizeWithGrip; }
        }

        /// <summary>
        /// Closes the window unless a closing handler refuses.
        /// </summary>
        public void Close()
        {
            ((IWindowDragAware)this).TryClose(true);
        }

        /// <summary>
        /// Brings the window in front of the other windows and activates it.
        /// </summary>
        public void BringToFront()
        {
            if (this.Host != null)
            {
                this.Host.BringToFront();
            }
        }

        DependencyObject IWindowDragAware.GetOwner()
        {
            ContentControl owner = this.GetWindowOwner();
            if (owner == null || owner is Window || owner is WindowBase)
            {
                return owner;
            }

            // An element inside a window stands for the window it is in.
            return (DependencyObject)owner.ParentOfType<WindowBase>() ?? Window.GetWindow(owner);
        }

        IntPtr IWindowDragAware.GetOwnerHandle()
        {
            return this.GetWindowOwnerHandle();
        }

        bool IWindowDragAware.TryClose(bool fromCode)
        {
            if (!this.IsOpen || !this.OnClosing())
            {
                return false;
            }

            this.Host.Close();
            return true;
        }

        internal int GetZIndex()
        {
            return WindowHostBase.GetZIndex(this.Host);
        }

        /// <summary>
        /// The size of the area the window lives in: the application's main window, else the screen's work area.
        /// </summary>
        internal Size GetApplicationSize()
        {
            Window mainWindow = Application.Current != null ? Application.Current.MainWindow : null;
            if (mainWindow != null && mainWindow != Window.GetWindow(this))
            {
                return new Size(mainWindow.ActualWidth, mainWindow.ActualHeight);
            }

            return new Size(SystemParameters.WorkArea.Width, SystemParameters.WorkArea.Height);
        }

        /// <summary>
        /// Moves and sizes the open window into the area it is restricted to, if it is restricted.
        /// </summary>
        internal void CheckRestrictedArea()
        {
            // A window whose position is not known yet (its host still places it) is left where it is.
            if (!this.IsOpen || this.WindowState != WindowState.Normal || double.IsNaN(this.Left) || double.IsNaN(this.Top))
            {
                return;
            }

            if (this.positionHelper == null)
            {
                this.positionHelper = new PositionHelper(this);
            }

            this.UpdatePositionHelper(this.positionHelper);
            if (!this.positionHelper.IsRestricted)
            {
                return;
            }

            Rect bounds = new Rect(this.Left, this.Top, this.ActualWidth, this.ActualHeight);
            Rect coerced = this.positionHelper.CoerceBoundingBox(bounds, bounds, false);
            this.Left = coerced.Left;
            this.Top = coerced.Top;
            if (coerced.Width != bounds.Width)
            {
                this.Width = coerced.Width;
            }

            if (coerced.Height != bounds.Height)
            {
                this.Height = coerced.Height;
            }
        }

        internal virtual void UpdatePositionHelper(PositionHelper helper)
        {
            helper.UpdatePropertiesDependantOnWindow(new Point(), this.GetApplicationSize(), false, new Thickness(), false);
        }

        internal virtual bool GetShouldUpdateActiveState()
        {
            return true;
        }

        internal virtual void OnWindowStateChangedInternal(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((WindowState)e.OldValue == WindowState.Normal && this.IsOpen)
            {
                this.LastNormalSizeInternal = new Size(this.ActualWidth, this.ActualHeight);
            }
        }

        /// <summary>
        /// Before a host shows the window again in the normal state, the window takes its last normal size.
        /// </summary>
        internal void SyncHostSize()
        {
            if (!double.IsNaN(this.LastNormalSizeInternal.Width))
            {
                this.Width = this.LastNormalSizeInternal.Width;
            }

            if (!double.IsNaN(this.LastNormalSizeInternal.Height))
            {
                this.Height = this.LastNormalSizeInternal.Height;
            }
        }

        internal virtual bool ShouldActivateOnShow()
        {
            return true;
        }

        internal void OnHostOpened()
        {
            this.CheckRestrictedArea();
            if (this.ShouldActivateOnShow())
            {
                this.NotifyActivated();
            }
            else
            {
                this.ChangeVisualState(false);
            }
        }

        internal void OnHostClosed()
        {
            this.IsOpen = false;
            this.IsActiveWindow = false;
            this.OnClosed();
        }

        internal void NotifyActivated()
        {
            this.IsActiveWindow = true;
            if (this.GetShouldUpdateActiveState())
            {
                this.IsInActiveState = true;
            }

            if (this.ShouldFocusOnActivate() && !this.IsKeyboardFocusWithin)
            {
                this.Focus();
            }

            this.ChangeVisualState(true);
            this.OnActivated(EventArgs.Empty);
        }

        /// <summary>
        /// Called each time the window becomes the active window.
        /// </summary>
        protected virtual void OnActivated(EventArgs args)
        {
        }

        internal void NotifyDeactivated()
        {
            this.IsActiveWindow = false;
            if (this.GetShouldUpdateActiveState())
            {
                this.IsInActiveState = false;
            }

            this.ChangeVisualState(true);
        }

        protected internal virtual bool ShouldFocusOnActivate()
        {
            return false;
        }

        protected internal virtual void ChangeVisualState(bool useTransitions)
        {
            VisualStateManager.GoToState(this, this.IsEnabled ? "Normal" : "Disabled", useTransitions);
            VisualStateManager.GoToState(this, this.IsInActiveState ? "Active" : "Inactive", useTransitions);
        }

        /// <summary>
        /// Shows the window in its host, modal (returns when it closes) or not.
        /// </summary>
        protected void ShowWindow(bool isModal)
        {
            if (this.IsOpen)
            {
                this.BringToFront();
                return;
            }

            if (this.Host == null)
            {
                this.Host = WindowHostFactory.GetWindowHost(this);
                WindowWithNoChromeWindowHost nativeHost = this.Host as WindowWithNoChromeWindowHost;
                if (nativeHost != null)
                {
                    nativeHost.OnHostPrepared += (s, e) => this.OnHostCreated(new HostWindowCreatedEventArgs(nativeHost.Host));
                }
            }

            this.IsOpen = true;
            this.Host.Open(isModal);
        }

        protected virtual void OnHostCreated(HostWindowCreatedEventArgs args)
        {
        }

        /// <summary>
        /// Asked before the window closes; false keeps it open.
        /// </summary>
        protected virtual bool OnClosing()
        {
            return true;
        }

        protected virtual void OnClosed()
        {
        }

        protected virtual void OnWindowStateChanged(EventArgs args)
        {
            EventHandler handler = this.WindowStateChanged;
            if (handler != null)
            {
                handler(this, args);
            }

            this.ChangeVisualState(true);
        }

        protected virtual ContentControl GetWindowOwner()
        {
            return this.Owner;
        }

        /// <summary>
        /// The native window that owns the host when no owner element is given: the application's main window.
        /// </summary>
        protected virtual IntPtr GetWindowOwnerHandle()
        {
            Window mainWindow = Application.Current != null ? Application.Current.MainWindow : null;
            return mainWindow != null && mainWindow != Window.GetWindow(this) ? new WindowInteropHelper(mainWindow).Handle : IntPtr.Zero;
        }

        protected virtual WindowStartupLocation GetWindowStartupLocation()
        {
            return WindowStartupLocation.Manual;
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            if (this.Host != null && this.Host.ShouldActivateOnFocus && !this.IsActiveWindow)
            {
                this.Host.BringToFront();
            }
        }

        private static void OnWindowStatePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WindowBase window = (WindowBase)d;
            window.OnWindowStateChangedInternal(d, e);
            window.OnWindowStateChanged(EventArgs.Empty);
        }
    }
}
