/*
 * Shows a WindowBase inside its own chromeless WPF Window. PrepareHost creates or reuses that
 * Window, wires its events, sets its owner, makes it chromeless through ChromelessWindowHelper,
 * puts the dragable window in as content and binds size, position, state, title, icon, background
 * and taskbar settings to the WindowBase; Open then shows it modally or not. Closing can start
 * from either side: the native window's Closing event asks the dragable window whether it may
 * close, while Close closes the native window. Once the native window has closed, CleanHost
 * unhooks everything and drops it so the next Open builds a fresh one.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using Telerik.Windows.Controls.Navigation;
using Telerik.Windows.Controls.Scopes;
using Telerik.Windows.Controls.InternalWindow.Standard;

namespace Telerik.Windows.Controls.InternalWindow
{
    internal class WindowWithNoChromeWindowHost : WindowHostBase
    {
        /// <summary>
        /// Active while Close itself closes the native window, so OnWindowClosing lets that close
        /// through without asking the dragable window.
        /// </summary>
        private IScopeFlag shouldClose = new SingleScopeFlag();

        /// <summary>
        /// Active while the native window's Closing event is being handled; Close checks it and
        /// skips Host.Close while that window is already closing.
        /// </summary>
        private IScopeFlag hostClosing = new SingleScopeFlag();

        /// <summary>
        /// Raised at the end of PrepareHost, after every binding is in place, with this host as
        /// sender.
        /// </summary>
        public event HostPrepared OnHostPrepared;

        public override bool ShouldActivateOnFocus
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Set by PrepareHost; supplies the normal bounds and the width offset, and carries the
        /// caption, resize border, close and move bindings.
        /// </summary>
        internal ChromelessWindowHelper Helper { get; set; }

        /// <summary>
        /// The native window; null before the first PrepareHost and again after CleanHost runs on
        /// Closed.
        /// </summary>
        internal Window Host { get; set; }

        /// <summary>
        /// Order matters: the host is prepared first, and the handlers are attached before Show or
        /// ShowDialog because Loaded and the first SizeChanged are raised while showing. ShowDialog
        /// does not return until the native window closes.
        /// </summary>
        public override void Open(bool isModal)
        {
            this.PrepareHost();

            // Read before the state is forced to Normal below, so the Loaded handler knows whether
            // to maximize again.
            bool wasMaximized = this.WindowBase.WindowState == WindowState.Maximized;

            RoutedEventHandler handler = null;
            // One-shot: removes itself, reports the opening and, for a window that was maximized,
            // sets Maximized again only once the native window has loaded.
            handler = (s, e) =>
            {
                this.Host.Loaded -= handler;
                this.WindowBase.OnHostOpened();

                if (wasMaximized)
                {
                    // Width and Height both NaN means no explicit size was given; then a new
                    // measure pass is requested so the maximized content fills the host.
                    var sizeNotSetByUser = double.IsNaN(this.WindowBase.Width) && double.IsNaN(this.WindowBase.Height);

                    this.WindowBase.WindowState = WindowState.Maximized;

                    if (sizeNotSetByUser)
                    {
                        this.Host.InvalidateMeasure();
                    }
                }
            };
            this.Host.Loaded += handler;

            // A maximized window is first opened in Normal state with its size synced to the host,
            // and is maximized again by the Loaded handler above.
            if (wasMaximized)
            {
                this.WindowBase.WindowState = WindowState.Normal;
                this.WindowBase.SyncHostSize();
            }

            // For some reason, the window doesn't layout the content unless we MeasureOverride the Host once again when its size becomes known.
            // Probably content isn't layouted as the result of initializing the window before the RenderSize isn't set to its desired size.
            if (!this.Host.AllowsTransparency)
            {
                SizeChangedEventHandler sizeChangedHandler = null;
                // Runs only on the first size change and defers InvalidateMeasure through the
                // dispatcher, so the new measure pass runs after the size change has been handled.
                sizeChangedHandler = (s, e) =>
                {
                    this.Host.SizeChanged -= sizeChangedHandler;

                    Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                    {
                        this.Host.InvalidateMeasure();
                    }));
                };
                this.Host.SizeChanged += sizeChangedHandler;
            }

            // Called after the host is prepared and before it is shown.
            base.Open(isModal);

            if (isModal)
            {
                this.Host.ShowDialog();
            }
            else
            {
                this.Host.Show();
            }
        }

        public override void BringToFront()
        {
            this.Host.Activate();

            // This call will raise ActivationChanged and focus the dragable window properly.
            base.BringToFront();
        }

        /// <summary>
        /// If Close started the close, shouldClose is active and OnWindowClosing accepts without
        /// asking. If the native window started it, hostClosing is active, so a Close reached
        /// during that handling skips Host.Close and only runs base.Close. After the native window
        /// has closed Host is null, so Close only runs base.Close.
        /// </summary>
        public override void Close()
        {
            // The user might press X on the host and the host is already closed.
            // Calling Close in such case doesn't raise the normal cancelable event.
            if (this.Host != null && !this.hostClosing.IsActive)
            {
                using (this.shouldClose.BeginScope())
                {
                    this.Host.Close();
                }
            }

            base.Close();
        }

        /// <summary>
        /// Reads the owner from the dragable window and applies it to the native window; Host must
        /// already exist.
        /// </summary>
        public void UpdateHostOwner()
        {
            this.RegisterHostOwner(DragableWindow.GetOwner(), DragableWindow.GetOwnerHandle());
        }

        /// <summary>
        /// Valid only after PrepareHost has set Helper.
        /// </summary>
        protected override Rect GetNormalSizeAndPosition()
        {
            return this.Helper.NormalSizeAndPosition;
        }

        /// <summary>
        /// A topmost window is inserted at the end. Any other window goes after every host that is
        /// not topmost, counted through a blocking Invoke on each host's own dispatcher. Example:
        /// hosts [A normal, C normal, B topmost] give index 2 for a new normal window, just before
        /// B. Membership is checked again inside each Invoke, so hosts that have left the
        /// collection by then are not counted.
        /// </summary>
        protected override int FindIndexToAdd()
        {
            int index;

            // topmost window
            if (this.WindowBase.IsTopmost)
            {
                index = Hosts.Count;
            }
            else
            {
                index = 0;

                // The loop runs over a snapshot, so the collection can change during the
                // dispatcher calls without breaking it.
                var hosts = Hosts.ToArray();

                for (int i = 0; i < hosts.Length; i++)
                {
                    // Capturing variable inside the loop!
                    var host = (WindowWithNoChromeWindowHost)hosts[i];

                    Dispatcher dispatcher = host.WindowBase.Dispatcher;
                    dispatcher.Invoke(() =>
                    {
                        if (Hosts.Contains(host) && !host.WindowBase.IsTopmost)
                        {
                            index++;
                        }
                    });
                }
            }

            return index;
        }

        /// <summary>
        /// Reuses the existing native window or creates one, passing whether it should be activated
        /// when shown.
        /// </summary>
        private void PrepareHost()
        {
            if (this.Host == null)
            {
                this.Host = ChromelessWindowHelper.CreateChromelessWindow(this.WindowBase.ShouldActivateOnShow());
            }

            // A dimension of the last normal size that is NaN is sized to content, a known one is
            // kept. Example: width 300 and height NaN with SizeToContent on give
            // SizeToContent.Height; both NaN give WidthAndHeight; both known, or SizeToContent
            // off, give Manual.
            var lastNormalSize = this.WindowBase.LastNormalSizeInternal;
            var hasWidth = !double.IsNaN(lastNormalSize.Width);
            var hasHeight = !double.IsNaN(this.WindowBase.LastNormalSizeInternal.Height);
            this.Host.SizeToContent =
                (!hasWidth || !hasHeight) && this.WindowBase.SizeToContent
                    ? (hasWidth
                            ? SizeToContent.Height
                            : (hasHeight ? SizeToContent.Width : SizeToContent.WidthAndHeight))
                    : SizeToContent.Manual;

            this.Host.WindowStartupLocation = DragableWindow.WindowStartupLocation;
            // These handlers are removed again in CleanHost.
            this.Host.Closing += this.OnWindowClosing;
            this.Host.Closed += this.OnWindowClosed;
            this.Host.StateChanged += this.OnStateChanged;
            this.Host.Activated += this.OnActivated;
            this.Host.Deactivated += this.OnDeactivated;

            // The owner is applied here, before Open shows the window.
            this.UpdateHostOwner();

            this.Host.BorderThickness = new Thickness(0, 0, 0, 0);

            // Helper must exist before the helper bindings below and before
            // GetNormalSizeAndPosition is used.
            this.Helper = ChromelessWindowHelper.MakeWindowChromeless(this.Host, this);

            var newHost = this.DragableWindow as WindowBase;
            // The dragable window becomes the content, shares its name scope so its registered
            // names still resolve, and becomes the focused element of the native window.
            this.Host.Content = this.DragableWindow;
            NameScope.SetNameScope(this.Host, NameScope.GetNameScope(newHost));
            FocusManager.SetFocusedElement(this.Host, newHost);

            // These two-way bindings keep the helper's caption, resize border, close, move and
            // clip mask settings in step with the matching WindowBase properties.
            BindingOperations.SetBinding(
                this.Helper,
                ChromelessWindowHelper.IsMouseOverCaptionProperty,
                new Binding("IsMouseOverCaption")
                {
                    Source = newHost,
                    Mode = BindingMode.TwoWay
                });

            BindingOperations.SetBinding(
                this.Helper,
                ChromelessWindowHelper.ResizeBorderProperty,
                new Binding("ResizeBorder")
                {
                    Source = newHost,
                    Mode = BindingMode.TwoWay
                });

            BindingOperations.SetBinding(
                this.Helper,
                ChromelessWindowHelper.CaptionHeightProperty,
                new Binding("CaptionHeight")
                {
                    Source = newHost,
                    Mode = BindingMode.TwoWay
                });

            BindingOperations.SetBinding(
                this.Helper,
                ChromelessWindowHelper.CanCloseWindowProperty,
                new Binding("CanClose")
                {
                    Source = newHost,
                    Mode = BindingMode.TwoWay
                });

            BindingOperations.SetBinding(
                this.Helper,
                ChromelessWindowHelper.CanMoveWindowProperty,
                new Binding("CanMove")
                {
                    Source = newHost,
                    Mode = BindingMode.TwoWay
                });

            BindingOperations.SetBinding(
                this.Helper,
                RadWindowInteropHelper.ClipMaskCornerRadiusProperty,
                new Binding()
                {
                    Path = new PropertyPath(RadWindowInteropHelper.ClipMaskCornerRadiusProperty),
                    Source = newHost,
                    Mode = BindingMode.TwoWay
                });

            // Because of the bugs in the different presentation framework versions.
            // Please see this: http://connect.microsoft.com/VisualStudio/feedback/details/697874/windows-presentationframework-dll-4-0-with-net-3-5-binary-style-removes-canref-from-window-title
            if (!RadWindowInteropHelper.GetAllowTransparency(newHost) && Utility.IsPresentationFrameworkVersionLessThan4)
            {
                // On this path the two sizes are synced through SizeChanged handlers instead of
                // bindings. resizeLock stops the echo: the side that changes sets the lock and
                // resizes the other, whose handler sees the lock, clears it and returns. The
                // native window is made wider than the WindowBase by Helper.WidthOffset.
                this.Host.Width = newHost.Width;
                this.Host.Height = newHost.Height;
                bool resizeLock = false;
                this.Host.SizeChanged += (s, e) =>
                {
                    if (resizeLock)
                    {
                        resizeLock = false;
                        return;
                    }

                    resizeLock = true;
                    newHost.Width = this.Host.ActualWidth;
                    newHost.Height = this.Host.ActualHeight;
                };

                newHost.SizeChanged += (s, e) =>
                {
                    if (resizeLock)
                    {
                        resizeLock = false;
                        return;
                    }

                    resizeLock = true;
                    this.Host.Width = newHost.Width + this.Helper.WidthOffset;
                    this.Host.Height = newHost.Height;
                };
            }

            // Resize mode, position, size limits, state, topmost, transparency, icon and taskbar
            // visibility are bound two-way, so a change on either the native window or the
            // WindowBase reaches the other.
            this.Host.SetBinding(
                Window.ResizeModeProperty,
                new Binding("ResizeMode")
                {
                    Source = newHost,
                    Mode = BindingMode.TwoWay
                });

            this.Host.SetBinding(
                Window.LeftProperty,
                new Binding("Left")
                {
                    Source = newHost,
                    Mode = BindingMode.TwoWay
                });

            this.Host.SetBinding(
                Window.TopProperty,
                new Binding("Top")
                {
                    Source = newHost,
                    Mode = BindingMode.TwoWay
                });

            this.Host.SetBinding(
                FrameworkElement.MinWidthProperty,
                new Binding("MinWidth")
                {
                    Source = newHost,
                    Mode = BindingMode.TwoWay
                });

            this.Host.SetBinding(
                FrameworkElement.MaxWidthProperty,
                new Binding("MaxWidth")
                {
                    Source = newHost,
                    Mode = BindingMode.TwoWay
                });

            this.Host.SetBinding(
                FrameworkElement.MinHeightProperty,
                new Binding("MinHeight")
                {
                    Source = newHost,
                    Mode = BindingMode.TwoWay
                });

            this.Host.SetBinding(
                FrameworkElement.MaxHeightProperty,
                new Binding("MaxHeight")
                {
                    Source = newHost,
                    Mode = BindingMode.TwoWay
                });

            this.Host.SetBinding(
                Window.WindowStateProperty,
                new Binding("WindowState")
                {
                    Source = newHost,
                    Mode = BindingMode.TwoWay
                });

            this.Host.SetBinding(
                Window.TopmostProperty,
                new Binding("IsTopmost")
                {
                    Source = newHost,
                    Mode = BindingMode.TwoWay
                });

            this.Host.SetBinding(
                Window.AllowsTransparencyProperty,
                new Binding
                {
                    Path = new PropertyPath(RadWindowInteropHelper.AllowTransparencyProperty),
                    Source = newHost,
                    Mode = BindingMode.TwoWay
                });

            // The background depends on both the transparency setting and the opaque background;
            // WindowBackgroundConverter combines the two.
            MultiBinding backgroundBinding = new MultiBinding();
            backgroundBinding.Converter = new WindowBackgroundConverter();
            backgroundBinding.Bindings.Add(
                new Binding
                {
                    Path = new PropertyPath(RadWindowInteropHelper.AllowTransparencyProperty),
                    Source = newHost
                });
            backgroundBinding.Bindings.Add(
                new Binding
                {
                    Path = new PropertyPath(RadWindowInteropHelper.OpaqueWindowBackgroundProperty),
                    Source = newHost
                });

            this.Host.SetBinding(
                Control.BackgroundProperty,
                backgroundBinding);

            this.Host.SetBinding(
                Window.IconProperty,
                new Binding
                {
                    Path = new PropertyPath(RadWindowInteropHelper.IconProperty),
                    Source = newHost,
                    Mode = BindingMode.TwoWay
                });

            // The title is computed by WindowTileConverter from both the Title value and the
            // Header.
            MultiBinding titleBinding = new MultiBinding();
            titleBinding.Converter = new WindowTileConverter();
            titleBinding.Bindings.Add(
                new Binding
                {
                    Path = new PropertyPath(RadWindowInteropHelper.TitleProperty),
                    Source = newHost
                });
            titleBinding.Bindings.Add(
                new Binding
                {
                    Path = new PropertyPath(HeaderedContentControl.HeaderProperty),
                    Source = newHost
                });

            this.Host.SetBinding(
                Window.TitleProperty,
                titleBinding
                );

            this.Host.SetBinding(
                Window.ShowInTaskbarProperty,
                new Binding
                {
                    Path = new PropertyPath(RadWindowInteropHelper.ShowInTaskbarProperty),
                    Source = newHost,
                    Mode = BindingMode.TwoWay
                });

            // Copied to a local before the null check so the handler cannot turn null between the
            // check and the call.
            HostPrepared hostPrepared = this.OnHostPrepared;
            if (hostPrepared != null)
            {
                hostPrepared(this, new EventArgs());
            }
        }

        /// <summary>
        /// Runs once the native window has closed. Removes the handlers added in PrepareHost,
        /// clears four helper values, detaches the content and all host bindings, and sets Host to
        /// null so Close skips the native close and the next PrepareHost creates a new window.
        /// </summary>
        private void CleanHost()
        {
            this.Host.Closing -= this.OnWindowClosing;
            this.Host.Closed -= this.OnWindowClosed;
            this.Host.StateChanged -= this.OnStateChanged;
            this.Host.LocationChanged -= this.OnLocationChanged;
            this.Host.Activated -= this.OnActivated;
            this.Host.Deactivated -= this.OnDeactivated;

            this.Helper.ClearValue(ChromelessWindowHelper.ResizeBorderProperty);
            this.Helper.ClearValue(ChromelessWindowHelper.CaptionHeightProperty);
            this.Helper.ClearValue(ChromelessWindowHelper.CanCloseWindowProperty);
            this.Helper.ClearValue(ChromelessWindowHelper.CanMoveWindowProperty);

            this.Host.ClearValue(ContentControl.ContentProperty);
            BindingOperations.ClearAllBindings(this.Host);
            this.Host = null;
        }

        /// <summary>
        /// A Window owner is used directly. A WindowBase owner is accepted only when its host is of
        /// this type, whose native window then becomes the owner; any other WindowBase throws
        /// ArgumentException. Anything else, including null, falls through to setting the native
        /// handle as owner through WindowInteropHelper.
        /// </summary>
        private void RegisterHostOwner(DependencyObject owner, IntPtr pointer)
        {
            System.Windows.Window owningWindow = owner as Window;
            WindowBase owningRadWindow = owner as WindowBase;

            if (owningWindow != null)
            {
                this.Host.Owner = owningWindow;
                return;
            }

            if (owningRadWindow != null)
            {
                var owningHost = owningRadWindow.Host as WindowWithNoChromeWindowHost;

                if (owningHost != null)
                {
                    this.Host.Owner = owningHost.Host;
                    return;
                }

                throw new ArgumentException("The selected owner is not valid.");
            }

            var helper = new WindowInteropHelper(this.Host);
            helper.Owner = pointer;
        }

        private void OnLocationChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// When the native window maximizes, the WindowBase Width and Height are cleared to NaN so
        /// no explicit size is left on it while maximized.
        /// </summary>
        private void OnStateChanged(object sender, EventArgs e)
        {
            if (this.Host.WindowState == WindowState.Maximized)
            {
                this.WindowBase.Width = double.NaN;
                this.WindowBase.Height = double.NaN;
            }
        }

        /// <summary>
        /// Forwards activation of the native window to the WindowBase; OnDeactivated does the same
        /// for deactivation.
        /// </summary>
        private void OnActivated(object sender, EventArgs e)
        {
            this.WindowBase.NotifyActivated();
        }

        private void OnDeactivated(object sender, EventArgs e)
        {
            this.WindowBase.NotifyDeactivated();
        }

        /// <summary>
        /// Runs inside the hostClosing scope so a Close reached from TryClose does not close the
        /// native window a second time. The close is cancelled unless Close started it or
        /// TryClose(false) returns true.
        /// </summary>
        private void OnWindowClosing(object sender, CancelEventArgs e)
        {
            using (this.hostClosing.BeginScope())
            {
                e.Cancel = !this.shouldClose.IsActive && !this.DragableWindow.TryClose(false);
            }
        }

        /// <summary>
        /// After this Host is null until the next Open.
        /// </summary>
        private void OnWindowClosed(object sender, EventArgs e)
        {
            this.CleanHost();
        }

        /// <summary>
        /// Signature of OnHostPrepared.
        /// </summary>
        public delegate void HostPrepared(object sender, EventArgs e);
    }
}
