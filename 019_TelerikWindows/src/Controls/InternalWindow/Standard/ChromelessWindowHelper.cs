using System.Windows;
using System.Windows.Input;
using System.Windows.Shell;

namespace Telerik.Windows.Controls.InternalWindow.Standard
{
    /// <summary>
    /// Makes a native window chromeless: the hosted window draws its own header and borders, and the
    /// WPF window chrome gives the caption area (for moving) and the resize border their native behaviour.
    /// </summary>
    internal class ChromelessWindowHelper : DependencyObject
    {
        public static readonly DependencyProperty IsMouseOverCaptionProperty =
            DependencyProperty.Register("IsMouseOverCaption", typeof(bool), typeof(ChromelessWindowHelper), new PropertyMetadata(false));

        public static readonly DependencyProperty ResizeBorderProperty =
            DependencyProperty.Register("ResizeBorder", typeof(Thickness), typeof(ChromelessWindowHelper), new PropertyMetadata(new Thickness(), OnChromeSettingChanged));

        public static readonly DependencyProperty CaptionHeightProperty =
            DependencyProperty.Register("CaptionHeight", typeof(double), typeof(ChromelessWindowHelper), new PropertyMetadata(0d, OnChromeSettingChanged));

        public static readonly DependencyProperty CanCloseWindowProperty =
            DependencyProperty.Register("CanCloseWindow", typeof(bool), typeof(ChromelessWindowHelper), new PropertyMetadata(true));

        public static readonly DependencyProperty CanMoveWindowProperty =
            DependencyProperty.Register("CanMoveWindow", typeof(bool), typeof(ChromelessWindowHelper), new PropertyMetadata(true, OnChromeSettingChanged));

        private readonly Window window;
        private readonly WindowBase hostedWindow;
        private readonly WindowChrome chrome;
        private WindowState lastState;

        private ChromelessWindowHelper(Window window, WindowBase hostedWindow)
        {
            this.window = window;
            this.hostedWindow = hostedWindow;
            this.chrome = new WindowChrome { GlassFrameThickness = new Thickness(0), UseAeroCaptionButtons = false };
            WindowChrome.SetWindowChrome(window, this.chrome);
            this.lastState = window.WindowState;
            window.StateChanged += this.OnStateChanged;
            window.MouseMove += this.OnMouseMove;
            window.LocationChanged += this.OnLocationChanged;
            window.MouseLeave += (s, e) => this.IsMouseOverCaption = false;
        }

        public bool IsMouseOverCaption
        {
            get { return (bool)this.GetValue(IsMouseOverCaptionProperty); }
            set { this.SetValue(IsMouseOverCaptionProperty, value); }
        }

        public Thickness ResizeBorder
        {
            get { return (Thickness)this.GetValue(ResizeBorderProperty); }
            set { this.SetValue(ResizeBorderProperty, value); }
        }

        public double CaptionHeight
        {
            get { return (double)this.GetValue(CaptionHeightProperty); }
            set { this.SetValue(CaptionHeightProperty, value); }
        }

        public bool CanMoveWindow
        {
            get { return (bool)this.GetValue(CanMoveWindowProperty); }
            set { this.SetValue(CanMoveWindowProperty, value); }
        }

        /// <summary>
        /// How much wider the native window is than the window it hosts (no frame: none).
        /// </summary>
        public double WidthOffset
        {
            get { return 0; }
        }

        /// <summary>
        /// The bounds of the native window in the normal state.
        /// </summary>
        public Rect NormalSizeAndPosition
        {
            get
            {
                return this.window.WindowState == WindowState.Normal || this.window.RestoreBounds.IsEmpty
                    ? new Rect(this.window.Left, this.window.Top, this.window.ActualWidth, this.window.ActualHeight)
                    : this.window.RestoreBounds;
            }
        }

        /// <summary>
        /// Set when the window left the maximized state because the user dragged its caption.
        /// </summary>
        public bool IsDraggedFromMaximized { get; set; }

        public static Window CreateChromelessWindow(bool activate)
        {
            return new Window
            {
                WindowStyle = WindowStyle.None,
                ShowActivated = activate
            };
        }

        public static ChromelessWindowHelper MakeWindowChromeless(Window window, WindowHostBase host)
        {
            return new ChromelessWindowHelper(window, host.WindowBase);
        }

        private static void OnChromeSettingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ChromelessWindowHelper helper = (ChromelessWindowHelper)d;
            helper.chrome.ResizeBorderThickness = helper.ResizeBorder;
            // A window that may not move has no caption to drag.
            helper.chrome.CaptionHeight = helper.CanMoveWindow ? helper.CaptionHeight : 0;
        }

        private void OnStateChanged(object sender, System.EventArgs e)
        {
            if (this.lastState == WindowState.Maximized && this.window.WindowState == WindowState.Normal && Mouse.LeftButton == MouseButtonState.Pressed)
            {
                this.IsDraggedFromMaximized = true;
            }

            this.lastState = this.window.WindowState;
        }

        /// <summary>
        /// A move while the left button is down is the user dragging the caption.
        /// </summary>
        private void OnLocationChanged(object sender, System.EventArgs e)
        {
            if (this.hostedWindow != null)
            {
                this.hostedWindow.IsDragging = Mouse.LeftButton == MouseButtonState.Pressed;
            }
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            this.IsMouseOverCaption = e.GetPosition(this.window).Y < this.CaptionHeight;
        }
    }
}
