/*
 * Runs a transparent WPF overlay window above a recording host and draws highlight borders, a
 * hover nub, drag feedback, effects and hosted app UIs on it. In full-screen mode the window spans
 * every monitor and element rectangles are shifted by the owner window's origin; otherwise the
 * window tracks the owner window's rectangle. A highlight call stores the current HighlightInfo
 * and starts a one-second timer, and the tick shows the translator nub for that element. Clicking
 * the nub snapshots the element for the element menu and sets a menu flag that blocks new borders
 * until the menu closes. Flags for app, effect, menu and drag state decide which of these calls
 * return early.
 */
using ArtOfTest.Common.Design.UI.RecordingSurface;
using ArtOfTest.Common.Surface.Adorners;
using ArtOfTest.Common.Win32;
using NativeMethods = ArtOfTest.Common.Win32.NativeMethods;
using ArtOfTest.WebAii.Wpf;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Rectangle = System.Drawing.Rectangle;
using Bitmap = System.Drawing.Bitmap;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Windows.Documents;
using System.Windows.Input;
using System.IO;

namespace ArtOfTest.Common.Surface
{
    /// <summary>
    /// Abstract base whose one overridable member is UpdateElementMenu; derived surfaces can also
    /// reach the border offsets through the protected _deltaPosition.
    /// </summary>
    internal abstract class OverlaySurfaceBase
    {
        /// <summary>
        /// Supplies the parent window handle and host id, and is passed on to both menus.
        /// </summary>
        private IRecordingManager _manager = null;
        /// <summary>
        /// The overlay window; highlights, nub, snapshots and drag cover go on its highlightSurface
        /// canvas, and effects, apps and menu apps go in its other containers.
        /// </summary>
        private OverlaySurface _surface = null;
        /// <summary>
        /// Makes the manager's parent handle the native owner of the overlay, so Windows keeps the
        /// overlay above that window.
        /// </summary>
        System.Windows.Interop.WindowInteropHelper _winUIInterop = null;
        private ArtOfTest.Common.Win32.Window _ownerWindow = null;
        public ArtOfTest.Common.Win32.Window OwnerWindow
        {
            get { return _ownerWindow; }
            set { _ownerWindow = value; }
        }
        /// <summary>
        /// Nearest ancestor of the owner whose class name is IEFrame, or the window where the
        /// parent walk ended; HighlightAndLock activates it.
        /// </summary>
        private Win32.Window _ieFrame = null;
        /// <summary>
        /// Stored and returned through UIThreadId; nothing else in this class reads it.
        /// </summary>
        private int uiThread;
        /// <summary>
        /// One-shot hover delay: it is started by HighlightElement and stops itself on every tick.
        /// </summary>
        private DispatcherTimer _timer = null;
        public DispatcherTimer Timer
        {
            get { return _timer; }
            set { _timer = value; }
        }
        private TranslatorNub _translatorNub = null;
        /// <summary>
        /// Shown at the start of an element drag and hidden when the drag finishes.
        /// </summary>
        private DropMenu _dropMenu = null;
        private ElementMenu _elementMenu = null;
        internal ElementMenu ElementMenu
        {
            get { return _elementMenu; }
            set { _elementMenu = value; }
        }
        /// <summary>
        /// Last element given a border by HighlightElement or HighlightAndLock; the nub, snapshots
        /// and drag code read its rectangle.
        /// </summary>
        private ArtOfTest.Common.Design.UI.RecordingSurface.HighlightInfo _currentHighlightInfo = null;
        internal ArtOfTest.Common.Design.UI.RecordingSurface.HighlightInfo CurrentHighlightInfo
        {
            get { return _currentHighlightInfo; }
            set { _currentHighlightInfo = value; }
        }
        // Dragging
        bool _isDown = false;
        /// <summary>
        /// _isDown is set by a mouse-down on a nub, and _isDragging only once the pointer has moved
        /// past the system drag threshold.
        /// </summary>
        bool _isDragging = false;
        /// <summary>
        /// Canvas position of the snapshot when the drag started, used to place it where the
        /// adorner ended.
        /// </summary>
        private double _originalLeft = 0;
        private double _originalTop = 0;
        DragElementAdorner _overlayElement = null;
        /// <summary>
        /// Mouse position at mouse-down, in highlightSurface coordinates, compared against later
        /// moves to detect a drag.
        /// </summary>
        private Point _startPoint;
        /// <summary>
        /// Hidden snapshot panel built at mouse-down and shown only once a drag really starts.
        /// </summary>
        private UIElement _originalElement = null;

        // View state
        bool _menuShowing = false;
        /// <summary>
        /// Chooses the coordinate system: true means the overlay covers the whole virtual desktop
        /// and owner-relative rectangles must be shifted.
        /// </summary>
        private bool _coverFullScreen = false;
        public bool CoversFullScreen
        {
            get { return _coverFullScreen; }
        }
        /// <summary>
        /// Set while an effect canvas is on the surface; HighlightElement then forwards each
        /// highlight to that effect.
        /// </summary>
        private bool _effectLoaded = false;
        private IHighlightEffect _currentEffect = null;
        private IStandaloneApp _currentApp = null;
        private bool _appLoaded = false;
        /// <summary>
        /// Default border color, used when the element's match gives no identify color.
        /// </summary>
        private Color _highlightColor = Colors.Red;
        public Color HighlightColor
        {
            get { return _highlightColor; }
            set { _highlightColor = value; }
        }
        /// <summary>
        /// Border thickness applied to all four sides of every highlight border.
        /// </summary>
        private int _highlightBorderWidth = 1;
        public int HighlightBorderWidth
        {
            get { return _highlightBorderWidth; }
            set { _highlightBorderWidth = value; }
        }
        /// <summary>
        /// Reused by UpdatePosition to move the highlight canvas back when the desktop origin is
        /// negative.
        /// </summary>
        private TranslateTransform _surfaceTransform = new TranslateTransform();
        /// <summary>
        /// In AddHighlightBorder, x0 and y0 are added to each border's position and xf and yf to
        /// its size.
        /// </summary>
        protected DeltaPosition _deltaPosition = new DeltaPosition();
        AdornerLayer _adornerLayer = null;
        // ctor
        internal OverlaySurfaceBase(IRecordingManager manager, List<IMenuApplication> apps, bool coverFullScreen)
        {
            _manager = manager;
            _coverFullScreen = coverFullScreen;
            _surface = new OverlaySurface();
            // Showing the overlay then does not take activation away from the window being
            // recorded.
            _surface.ShowActivated = false;
            _winUIInterop = new System.Windows.Interop.WindowInteropHelper(_surface);
            _winUIInterop.Owner = this._manager.ParentHandle;

            // If HostId is not a number, TryParse leaves intHostId at 0 and 0 is stored.
            int intHostId;
            int.TryParse(_manager.HostId, out intHostId);

            // The host id is stored in the window's GWL_USERDATA slot, and only when a non-zero
            // handle comes back.
            IntPtr handle = WpfUtils.GetInteropHandle(_winUIInterop);
            if (handle != IntPtr.Zero)
            {
                NativeMethods.User32.SetWindowLong(handle, NativeMethods.User32.GWL_USERDATA, intHostId);
            }

            _ownerWindow = new Win32.Window(_manager.ParentHandle);
            _ieFrame = _ownerWindow;
            // Walks up the parent chain until a window of class IEFrame is found or GetParent
            // yields a zero handle.
            while (_ieFrame != null && _ieFrame.Handle != IntPtr.Zero && _ieFrame.ClassName != "IEFrame")
            {
                _ieFrame = new Win32.Window(NativeMethods.User32.GetParent(_ieFrame.Handle));
            }

            // The timer is built stopped with a one-second interval; HighlightElement starts it
            // and the tick shows the nub.
            _timer = new DispatcherTimer();
            _timer.Interval = new TimeSpan(0, 0, 1);
            _timer.Stop();
            _timer.Tick += new EventHandler(_timer_Tick);

            _translatorNub = new TranslatorNub(_coverFullScreen);
            _translatorNub.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(_translatorNub_PreviewMouseLeftButtonUp);

            _dropMenu = new DropMenu(manager,this);
            _elementMenu = new ElementMenu(manager,this);
            _elementMenu.Closed += new EventHandler(_elementMenu_Closed);
            _elementMenu.LoadApplications(false,apps);

            // Only these preview handlers on the highlight canvas drive element and menu dragging,
            // so they see mouse input before the children do.
            _surface.highlightSurface.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(highlightSurface_PreviewMouseLeftButtonDown);
            _surface.highlightSurface.PreviewMouseMove += new MouseEventHandler(highlightSurface_PreviewMouseMove);
            _surface.highlightSurface.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(highlightSurface_PreviewMouseLeftButtonUp);
        }
        /// <summary>
        /// Closing the element menu clears the menu flag and every child of the highlight canvas,
        /// so the next HighlightElement draws from scratch.
        /// </summary>
        private void _elementMenu_Closed(object sender, EventArgs e)
        {
            _menuShowing = false;
            ClearHighlights();
        }
        /// <summary>
        /// A click on the nub snapshots the current element for the menu and sets _menuShowing,
        /// after which HighlightElement stops replacing the border.
        /// </summary>
        private void _translatorNub_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_currentHighlightInfo != null)
            {
                _elementMenu.CurrentElementBitmap = GetBitmapSource(_currentHighlightInfo.Rectangle);
                _menuShowing = true;
            }
        }

        /// <summary>
        /// Unlike HighlightElement this neither clears existing borders nor starts the timer; it
        /// activates the frame window, snapshots the element and shows the nub locked onto it with
        /// the menu.
        /// </summary>
        public void HighlightAndLock(HighlightInfo info)
        {
            if (_ieFrame != null)
            {
                _ieFrame.SetActive();
            }

            _timer.Stop();
            AddHighlightBorder(info);
            _currentHighlightInfo = info;
            _elementMenu.CurrentElementBitmap = GetBitmapSource(_currentHighlightInfo.Rectangle);
            _menuShowing = true;

            _translatorNub.ShowAndLock(_surface.highlightSurface, _ownerWindow,_currentHighlightInfo, _elementMenu);
            
        }

        /// <summary>
        /// The effect is added to SurfaceContainer as a Canvas and the highlight canvas fades out;
        /// the effect's Finished event later calls UnloadEffect.
        /// </summary>
        public void LoadEffect(IHighlightEffect effect)
        {
            _currentEffect = effect;
            _currentEffect.Finished += new EventHandler<HighlightInfoArgs>(_currentEffect_Finished);
            _effectLoaded = true;
            _surface.SurfaceContainer.Children.Add(_currentEffect as Canvas);
            HideHighlightSurface();
        }

        void _currentEffect_Finished(object sender, HighlightInfoArgs e)
        {
            UnloadEffect();
        }

        /// <summary>
        /// Takes the loaded effect off the surface and fades the highlight canvas back in.
        /// </summary>
        private void UnloadEffect()
        {
            ShowHighlightSurface();
            // Unsubscribing with a new delegate instance works because delegates compare equal by
            // target and method.
            _currentEffect.Finished -= new EventHandler<HighlightInfoArgs>(_currentEffect_Finished);
            _effectLoaded = false;
            _surface.SurfaceContainer.Children.Remove(_currentEffect as Canvas);
            _currentEffect = null;
        }

        /// <summary>
        /// Hosts the app's UI in AppContainer and hides the highlight canvas; while _appLoaded is
        /// set, Hide and HighlightElement return early.
        /// </summary>
        public void LoadStandaloneApp(IStandaloneApp app)
        {
            _currentApp = app;
            _currentApp.OnClose += new EventHandler(app_OnClose);
            _appLoaded = true;
            if (CoversFullScreen == true)
            {
                // The container is placed over the owner window in surface coordinates: owner at
                // (200,100) and surface at (-1920,0) give left 2120 and top 100.
                Canvas.SetLeft(_surface.AppContainer, _ownerWindow.Rectangle.Left - _surface.Left);
                Canvas.SetTop(_surface.AppContainer, _ownerWindow.Rectangle.Top - _surface.Top);
                _surface.AppContainer.Width = _ownerWindow.Rectangle.Width;
                _surface.AppContainer.Height = _ownerWindow.Rectangle.Height;
            }
            _surface.AppContainer.Content = _currentApp.LoadApplication();
            _surface.highlightSurface.Visibility = Visibility.Hidden;
            // _wasShowingBeforeAppLoad is set true only when this call had to show the surface, so
            // app_OnClose hides it again.
            if (_surface.Visibility != Visibility.Visible)
            {
                Show();
                _wasShowingBeforeAppLoad = true;
            }
            else
            {
                _wasShowingBeforeAppLoad = false;
            }

            UpdatePosition();
        }

       
        /// <summary>
        /// _appLoaded is cleared before Hide is called, because Hide does nothing while an app is
        /// loaded.
        /// </summary>
        void app_OnClose(object sender, EventArgs e)
        {
            _currentApp.OnClose -= new EventHandler(app_OnClose);
            _surface.AppContainer.Content = null;
            _surface.highlightSurface.Visibility = Visibility.Visible;
            _appLoaded = false;
            _currentApp = null;
            if (_wasShowingBeforeAppLoad == true)
            {
                Hide();
                _wasShowingBeforeAppLoad = false;
            }
        }

        public void HideHighlightSurface()
        {
            // Fades opacity to 0 over 500 ms; starting a new opacity animation replaces any fade
            // still running.
            DoubleAnimation animation = new DoubleAnimation(0.0, new Duration(new TimeSpan(0, 0, 0, 0, 500)));
            _surface.highlightSurface.BeginAnimation(UIElement.OpacityProperty, animation);
        }

        public void ShowHighlightSurface()
        {
            DoubleAnimation animation = new DoubleAnimation(1.0, new Duration(new TimeSpan(0, 0, 0, 0, 500)));
            _surface.highlightSurface.BeginAnimation(UIElement.OpacityProperty, animation);
        }

        /// <summary>
        /// Rectangle is a struct, so Offset changes only this copy. In window mode a
        /// surface-relative (10,20) with the surface at (300,200) is captured at screen (310,220);
        /// in full-screen mode the rectangle is used as given.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapSource GetBitmapSource(Rectangle r)
        {
            try
            {
                if(CoversFullScreen==false)
                {
                    r.Offset(Convert.ToInt32(_surface.Left),Convert.ToInt32(_surface.Top));
                }
                Bitmap bitmap = _ownerWindow.GetBitmap(r);
                // The raw bitmap is also stored on the element menu as a side effect of every
                // capture.
                _elementMenu.CurrentElementOldBitmap = bitmap;
                return ArtOfTest.Common.Design.ImagingUtils.ToBitmapSource(bitmap, true);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Encodes the bitmap as BMP and decodes it at its own pixel size; the decoder is given a
        /// separate stream built from the bytes, so it stays readable after the using block
        /// disposes the first one.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapImage GetBitmapImage(Bitmap bitmap)
        {
            Bitmap hardCopy = bitmap;
            System.Windows.Media.Imaging.BitmapImage bi;
            using (MemoryStream memory = new MemoryStream())
            {
                hardCopy.Save(memory, System.Drawing.Imaging.ImageFormat.Bmp);
                bi = new System.Windows.Media.Imaging.BitmapImage();
                bi.BeginInit();
                bi.DecodePixelHeight = hardCopy.Height;
                bi.DecodePixelWidth = hardCopy.Width;
                bi.StreamSource = new System.IO.MemoryStream(memory.ToArray());
                bi.EndInit();
            }   
            return bi; 
        }

        /// <summary>
        /// Cursor position inside the element menu at the moment a menu drag crosses the threshold.
        /// </summary>
        private Point _menuDragOffset;
        private bool _isDraggingElementMenu = false;
        private bool _isMenuDragging = false;
        /// <summary>
        /// Screen-space copy of the highlight rectangle taken at mouse-down, used to place the
        /// snapshot and the drag cover.
        /// </summary>
        Rectangle _highlightRect;
        /// <summary>
        /// Half-transparent black box left over the element's original spot during a drag.
        /// </summary>
        Border _dragCover;
        bool _wasShowingBeforeAppLoad;
        /// <summary>
        /// A press on a nub prepares an element drag; a press on the element menu prepares a menu
        /// drag, but only while its drag header is hovered.
        /// </summary>
        private void highlightSurface_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.Source is INub)
            {
                _isDown = true;
                _startPoint = e.GetPosition(_surface.highlightSurface);
                _highlightRect = _currentHighlightInfo.Rectangle;

                // Adjust x and y for Actual screen.
                if (_coverFullScreen)
                {
                    _highlightRect.X += _ownerWindow.Rectangle.Left;
                    _highlightRect.Y += _ownerWindow.Rectangle.Top;
                }

                // Take snapshot of highlighted element.
                BitmapSource bs = GetBitmapSource(_highlightRect);
                StackPanel sp = new StackPanel();
                Image img = new Image();
                img.Source = bs;
                img.Stretch = Stretch.None;
                sp.Children.Add(img);
                DropShadowEffect dropShadowEffect = new DropShadowEffect();
                dropShadowEffect.ShadowDepth = 0;
                dropShadowEffect.BlurRadius = 20;
                dropShadowEffect.Color = Colors.Black;
                sp.Effect = dropShadowEffect;
                _originalElement = sp;
                _surface.highlightSurface.Children.Add(_originalElement);

                // Add At Highlighted location.
                Canvas.SetLeft(_originalElement, _highlightRect.Left);
                Canvas.SetTop(_originalElement, _highlightRect.Top);
                _originalElement.Visibility = Visibility.Hidden;

                // Capture for mouse moves.
                Mouse.Capture(_surface.highlightSurface, CaptureMode.SubTree);
            }
            else if (e.Source is ElementMenu)
            {
               if(_elementMenu.IsDragHeaderHovering==false)
               {
                   return;
               }
               _startPoint = e.GetPosition(_surface.highlightSurface);
               _isDraggingElementMenu = true;

               // Capture for mouse moves.
               Mouse.Capture(_surface.highlightSurface, CaptureMode.SubTree);
            }
        }

        /// <summary>
        /// Each kind of drag waits for the threshold once, then follows the pointer on every later
        /// move.
        /// </summary>
        void highlightSurface_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (_isDown)
            {
                if ((!_isDragging) && (ShouldStartDrag(_startPoint, e.GetPosition(_surface.highlightSurface))))
                {
                    this.DragStarted();
                }

                if (_isDragging)
                {
                    this.DragMoved();
                }
            }

            if (_isDraggingElementMenu)
            {
                if ((!_isMenuDragging) && (ShouldStartDrag(_startPoint, e.GetPosition(_surface.highlightSurface))))
                {
                    this.DragMenuStarted();
                }

                if (_isMenuDragging)
                {
                    this.DragMenuMoved();
                }
            }
        }

        /// <summary>
        /// Either axis alone can start a drag: with a 4-unit threshold, a move of 3 does not and a
        /// move of 5 does.
        /// </summary>
        private bool ShouldStartDrag(Point start, Point current)
        {
            return (Math.Abs(current.X - start.X) > SystemParameters.MinimumHorizontalDragDistance) ||
                (Math.Abs(current.Y - start.Y) > SystemParameters.MinimumVerticalDragDistance);
        }

        /// <summary>
        /// Keeps the grab point under the cursor: offset (30,10) and cursor (400,250) put the menu
        /// at left 370, top 240.
        /// </summary>
        private void DragMenuMoved()
        {
            Point currentLocation = Mouse.GetPosition(_surface.highlightSurface);
            Canvas.SetTop(_elementMenu, currentLocation.Y - _menuDragOffset.Y);
            Canvas.SetLeft(_elementMenu, currentLocation.X - _menuDragOffset.X);
        }

        private void DragMenuStarted()
        {
            _menuDragOffset=Mouse.GetPosition(_elementMenu);
            _isMenuDragging = true;
        }

        /// <summary>
        /// Ends whichever drag was pending or active; a press that never crossed the threshold ends
        /// here too.
        /// </summary>
        void highlightSurface_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
           
                if (_isDown)
                {
                    DragFinished(false);
                }
           
           
                if (_isDraggingElementMenu)
                {
                    DragMenuFinished();
                }  
            
        }
        /// <summary>
        /// Releasing capture returns mouse input to normal hit testing.
        /// </summary>
        private void DragMenuFinished()
        {
            Mouse.Capture(null);
            _isMenuDragging = false;
            _isDraggingElementMenu = false;
        }
        /// <summary>
        /// Removes the nub, shows the snapshot and adds an adorner over it that follows the
        /// pointer; with no adorner layer the drag is abandoned.
        /// </summary>
        private void DragStarted()
        {
            _surface.highlightSurface.Children.Remove(_translatorNub);
            _originalElement.Visibility = Visibility.Visible;
            _isDragging = true;
            _originalLeft = Canvas.GetLeft(_originalElement);
            _originalTop = Canvas.GetTop(_originalElement);

            _overlayElement = new DragElementAdorner(_originalElement);
            _adornerLayer = AdornerLayer.GetAdornerLayer(_originalElement);

            // If we cant find an adorner layer, dont track
            if (_adornerLayer == null)
            {
                _isDragging = false;
                _isDown = false;
                return;
            }

            _adornerLayer.Add(_overlayElement);

            // The cover is sized from the highlight rectangle and placed at the shifted rectangle,
            // over where the element was.
            _dragCover = new Border();
            _dragCover.Opacity = 0.5;
            _dragCover.Background = new SolidColorBrush(Colors.Black);
            _dragCover.Width = _currentHighlightInfo.Rectangle.Width;
            _dragCover.Height = _currentHighlightInfo.Rectangle.Height;
            _surface.highlightSurface.Children.Add(_dragCover);
            Canvas.SetLeft(_dragCover, _highlightRect.Left);
            Canvas.SetTop(_dragCover, _highlightRect.Top);

            _dropMenu.Show(_ownerWindow, _surface.highlightSurface,_coverFullScreen);
        }

        /// <summary>
        /// Offsets are relative to the snapshot's canvas spot, so its top-left trails the cursor by
        /// 20: rectangle left 100 and cursor 250 give offset 130 and a drawn left of 230.
        /// </summary>
        private void DragMoved()
        {
            Point currentPosition = Mouse.GetPosition(_surface.highlightSurface);

            _overlayElement.LeftOffset = currentPosition.X - _currentHighlightInfo.Rectangle.Left - 20;
            _overlayElement.TopOffset = currentPosition.Y - _currentHighlightInfo.Rectangle.Top - 20;
            // In full-screen mode the snapshot already includes the owner origin, so that origin
            // is taken back out of the offset.
            if (_coverFullScreen)
            {
                _overlayElement.LeftOffset -= _ownerWindow.Rectangle.Left;
                _overlayElement.TopOffset -= _ownerWindow.Rectangle.Top;
            }
        }

        /// <summary>
        /// Releases capture, removes the adorner if one was added, hides the drop menu and takes
        /// the snapshot and cover off the canvas.
        /// </summary>
        private void DragFinished(Boolean cancelled)
        {
            Mouse.Capture(null);

            if (_isDragging)
            {

                _adornerLayer.Remove(_overlayElement);

                if (!cancelled)
                {

                    Canvas.SetTop(_originalElement, (_originalTop + _overlayElement.TopOffset));
                    Canvas.SetLeft(_originalElement, (_originalLeft + _overlayElement.LeftOffset));
                }

                _overlayElement = null;
                _adornerLayer = null;
            }

            _isDragging = false;
            _isDown = false;
            _dropMenu.Hide();
            if (_surface.highlightSurface.Children.Contains(_originalElement))
            {
                _surface.highlightSurface.Children.Remove(_originalElement);
            }
            if (_surface.highlightSurface.Children.Contains(_dragCover))
            {
                _surface.highlightSurface.Children.Remove(_dragCover);
            }
        }

        /// <summary>
        /// The tick stops the timer, so the nub appears once per hover rather than every second.
        /// </summary>
        private void _timer_Tick(object sender, EventArgs e)
        {
            _timer.Stop();
            if (_coverFullScreen)
            {
                System.Drawing.Point p = System.Windows.Forms.Cursor.Position;
                Rectangle r = _ownerWindow.Rectangle;
                // In full-screen mode the nub is skipped when the cursor is more than 100 pixels
                // outside the owner window: with the owner's right edge at 800, x 950 skips and x
                // 880 shows.
                if (p.X<(r.Left-100) || p.X > (r.Right+100)||
                    p.Y<(r.Top-100) || p.Y > (r.Bottom+100))
                {
                    return;
                }

            }
            _translatorNub.Show(_surface.highlightSurface,_ownerWindow,_currentHighlightInfo,_elementMenu);
        }

        /// <summary>
        /// Decodes to PreferredHeight, and OnLoad caching reads the whole image during EndInit so
        /// the source is not held afterwards.
        /// </summary>
        System.Windows.Media.Imaging.BitmapImage CreateThumbnail(Uri Source, int PreferredHeight)
        {
            System.Windows.Media.Imaging.BitmapImage bitmap = new System.Windows.Media.Imaging.BitmapImage();
            bitmap.BeginInit();
            bitmap.DecodePixelHeight = PreferredHeight;
            bitmap.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
            bitmap.UriSource = Source;
            bitmap.EndInit();
            return bitmap;
        }

        internal OverlaySurface Surface
        {
            get { return _surface; }
            set { _surface = value; }
        }

        /// <summary>
        /// In full-screen mode the container is made at least 960 by 600, centered on the owner
        /// window and kept inside that screen's working area; in window mode only the content is
        /// set.
        /// </summary>
        internal void ShowMenuAppUI(UserControl uc)
        {
            if (_coverFullScreen == true)
            {
                int minwidth = 960;
                int minheight = 600;
                int left, top, width, height;
                // X
                Rectangle r = _ownerWindow.Rectangle;
                if (r.Width >= minwidth)
                {
                    left = r.Left;
                    width = r.Width;
                }
                else
                {
                    width = minwidth;
                    // Owner left 500 and width 600 give diff 180, left 320 and width 960.
                    int diff = (minwidth - r.Width) / 2;
                    left = r.Left - diff;
                    System.Windows.Forms.Screen screen = System.Windows.Forms.Screen.FromRectangle(r);
                    // With a working-area right of 1200, 320+960 overflows, so left becomes
                    // max(1200,1100)-960 = 240.
                    if (left + width > screen.WorkingArea.Right)
                    {
                        left = Math.Max(screen.WorkingArea.Right, r.Right) - width;
                    }
                    // If the area is still off the left of the working area, left moves to the
                    // smaller of the working-area left and the owner's left.
                    if (left < screen.WorkingArea.Left)
                    {
                        left = Math.Min(screen.WorkingArea.Left, r.Left);
                    }
                }

                // Y
                Rectangle r2 = _ownerWindow.Rectangle;
                if (r2.Height >= minheight)
                {
                    top = r.Top;
                    height = r.Height;
                }
                else
                {
                    height = minheight;
                    // The same centering and clamping as the X axis, applied with the 600 minimum
                    // height and the working area's top and bottom.
                    int diff = (minheight - r.Height) / 2;
                    top = r.Top - diff;
                    System.Windows.Forms.Screen screen = System.Windows.Forms.Screen.FromRectangle(r);
                    if (top + height > screen.WorkingArea.Bottom)
                    {
                        top = Math.Max(screen.WorkingArea.Bottom, r.Bottom) - height;
                    }
                    if (top < screen.WorkingArea.Top)
                    {
                        top = Math.Min(screen.WorkingArea.Top, r.Top);
                    }
                }

                // Screen coordinates become canvas coordinates by subtracting the surface's own
                // origin.
                Canvas.SetLeft(_surface.MenuAppContainer, left - Bounds.Left);
                Canvas.SetTop(_surface.MenuAppContainer, top - Bounds.Top);
                _surface.MenuAppContainer.Width = width;
                _surface.MenuAppContainer.Height = height;
            }

            _surface.MenuAppContainer.Content = uc;
        }
        /// <summary>
        /// Does nothing while a standalone app is loaded. A call from another thread is queued on
        /// the surface's dispatcher and returns before the window is hidden.
        /// </summary>
        public void Hide()
        {
            if (_appLoaded == true)
            {
                return;
            }
            if(_surface.CheckAccess())
            {
                _surface.Hide();
            }
            else
            {
                _surface.Dispatcher.BeginInvoke(new Action(_surface.Hide));
            }
        }

        /// <summary>
        /// Hides the window even when an app is loaded, and with no dispatcher check.
        /// </summary>
        public void HideAppShowing()
        {
            _surface.Hide();
        }

        /// <summary>
        /// Returns to plain highlight state: the effect is unloaded, borders and menu are cleared,
        /// drag flags are reset and the highlight canvas is made visible.
        /// </summary>
        private void ResetSurface()
        {
            if (_currentEffect != null)
            {
                UnloadEffect();
            }
            ClearHighlights();
            _elementMenu.Close();
            _menuShowing = false;
            _isDown = false;
            _isDragging = false;
            _surface.highlightSurface.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Every Show starts from that reset state.
        /// </summary>
        public void Show()
        {
            ResetSurface();
            _surface.Show();
        }

        public void ShowIfAppLoaded()
        {
            if (_appLoaded == true)
            {
                _surface.Show();
            }
        }
        /// <summary>
        /// The order of checks matters: an active drag ignores the call, the position is refreshed
        /// before an app blocks the rest, and the effect still sees the element while the menu
        /// blocks the border. Otherwise the old borders are cleared, one border is drawn for this
        /// element and its parents, and the hover timer restarts.
        /// </summary>
        public void HighlightElement(HighlightInfo info,bool startTimer=true)
        {
            if (_isDragging)
            {
                return;
            }

            UpdatePosition();

            if (_appLoaded)
            {
                return;
            }

            if (_effectLoaded == true)
            {
                double xOffset = 0;
                double yOffset = 0;
                if (CoversFullScreen == true)
                {
                    Rectangle r = _ownerWindow.Rectangle;
                    // Offsets move owner-relative rectangles into surface coordinates for the
                    // effect.
                    xOffset = r.Left - _surface.Left;
                    yOffset = _ownerWindow.Rectangle.Top - _surface.Top;

                }
                _currentEffect.HighlightElement(info, xOffset, yOffset);
            }

            if (_menuShowing)
            {
                return;
            }

            _timer.Stop();
            ClearHighlights();
            AddHighlightBorder(info);
            _currentHighlightInfo = info;

            if (startTimer)
            {
                _timer.Start();
            }
        }

        /// <summary>
        /// The surface's position and size, rounded to whole pixels with Convert.ToInt32.
        /// </summary>
        public Rectangle Bounds
        {
            get { return new Rectangle(Convert.ToInt32(_surface.Left),Convert.ToInt32(_surface.Top),
                Convert.ToInt32(_surface.Width),Convert.ToInt32(_surface.Height)); }
        }
        public int UIThreadId
        {
            get { return uiThread; }
            set { 
                    uiThread = value; 
            }
        }


        /// <summary>
        /// Update the surface position. Put the surface on top
        /// of the host window or the desktop window.
        /// </summary>
        public void UpdatePosition(bool clearHighlights=false)
        {
            // Full-screen mode fits the window to all monitors. With a monitor left of the
            // primary, Left is -1920 and the canvas shifts by 1920, so canvas x 100 lands at
            // screen x 100.
            if (_coverFullScreen)
            {
                if (clearHighlights == true)
                {
                    ClearHighlights();
                }
                // The surface is too big for the screen.
                // We need to calcuated bounds based on multimonitors.
                Rectangle multiMonBounds = Utils.GetMultiMonitorBounds();

                _surface.Left = multiMonBounds.Left;
                _surface.Top = multiMonBounds.Top;
                _surface.Width = multiMonBounds.Width;
                _surface.Height = multiMonBounds.Height;
                double scrollLeft=0;
                double scrollTop = 0;
                if (_surface.Left < 0)
                {
                    scrollLeft = _surface.Left * -1;
                }
                if (_surface.Top < 0)
                {
                    scrollTop = _surface.Top * -1;
                }
                _surfaceTransform.X = scrollLeft;
                _surfaceTransform.Y = scrollTop;
                _surface.highlightSurface.RenderTransform = _surfaceTransform;

                return;
            }



            // In window mode the surface follows the owner window, and each property is written
            // only when it differs.
            Rectangle boundsForLeftTop = _ownerWindow.Rectangle;

            if (_surface.Left != boundsForLeftTop.Left)
            {

              
                _surface.Left = boundsForLeftTop.Left;
            }
            if (_surface.Width != boundsForLeftTop.Width)
            {
              
                _surface.Width = boundsForLeftTop.Width;
            }
            if (_surface.Height != boundsForLeftTop.Height)
            {
                _surface.Height = boundsForLeftTop.Height;
            }

            if (_surface.Top != boundsForLeftTop.Top)
            {
                _surface.Top = boundsForLeftTop.Top;
                
            }
            
        }

        /// <summary>
        /// An empty list draws nothing; one entry goes through HighlightElement without starting
        /// the timer; several entries add borders without clearing old ones or changing the current
        /// highlight.
        /// </summary>
        public void HighlightElements(IList<HighlightInfo> highlights)
        {
            if (_isDragging)
            {
                return;
            }

            if (highlights.Count > 0)
            {
                if (highlights.Count == 1)
                {
                    HighlightElement(highlights[0],false);
                }
                else
                {
                    foreach (var highlightInfo in highlights)
                    {
                        AddHighlightBorder(highlightInfo);
                    }
                }

            }
        }

        /// <summary>
        /// Draws a border for the element and, through recursion, one for each Parent in its chain,
        /// and stores the drawn panel in info.Visual.
        /// </summary>
        private void AddHighlightBorder(HighlightInfo info)
        {
            StackPanel sp = new StackPanel();
            Border b = new Border();
            b.Background = Brushes.Transparent;

             
            // override _highlightColor for this Match, if defined.
            System.Drawing.Color idColor = System.Drawing.Color.Empty;
            // A non-empty identify color from the element's match replaces the default highlight
            // color for this border only.
            if (info.Match != null)
            {
                idColor = info.Match.GetIdentifyColor();
            }
            
            if (idColor != System.Drawing.Color.Empty)
            {
                b.BorderBrush = new SolidColorBrush(new Color()
                {
                    A = idColor.A,
                    B = idColor.B,
                    R = idColor.R,
                    G = idColor.G
                });
            }
            else
            {
                b.BorderBrush = new SolidColorBrush(_highlightColor);
                
            }



            b.BorderThickness = new Thickness((double)_highlightBorderWidth);
            b.CornerRadius = new CornerRadius(1);
            DropShadowEffect dropShadowEffect = new DropShadowEffect();
            dropShadowEffect.ShadowDepth = 0;
            dropShadowEffect.BlurRadius = 5;
            dropShadowEffect.Color = Colors.Black;
            b.Effect = dropShadowEffect;
            sp.Children.Add(b);
            // Hit testing is off so the border never takes mouse input from the nub or the canvas.
            sp.IsHitTestVisible = false;
            _surface.highlightSurface.Children.Add(sp);
            
            b.Width = info.Rectangle.Width+_deltaPosition.xf;
            b.Height = info.Rectangle.Height+ _deltaPosition.yf;

            if (_coverFullScreen)
            {
                // The element rectangle is relative to the owner window, so the owner's screen
                // origin is added in full-screen mode.
                Canvas.SetLeft(sp, info.Rectangle.Left + _ownerWindow.Rectangle.Left+_deltaPosition.x0);
                Canvas.SetTop(sp, info.Rectangle.Top + _ownerWindow.Rectangle.Top+_deltaPosition.y0);
            }
            else
            {
                Canvas.SetLeft(sp, info.Rectangle.Left+_deltaPosition.x0);
                Canvas.SetTop(sp, info.Rectangle.Top+ _deltaPosition.y0);
            }

            info.Visual = sp;
            // Draw Parents
            if (info.Parent != null)
            {
                AddHighlightBorder(info.Parent);
            }
        }

        /// <summary>
        /// Called as the element menu opens on an element, so that a surface can show or hide menu entries that
        /// only fit some elements. The base leaves the menu as it is.
        /// </summary>
        public virtual void UpdateElementMenu()
        {
        }

        /// <summary>
        /// Removes every child of the highlight canvas, including the nub, snapshots and drag
        /// cover, not just borders.
        /// </summary>
        public void ClearHighlights()
        {
            _menuShowing = false;
            _surface.highlightSurface.Children.Clear();
        }

        /// <summary>
        /// Stops the hover timer and closes the window, queuing the close on the dispatcher when
        /// called from another thread.
        /// </summary>
        public void Destroy()
        {
            _timer.Stop();
            if(_surface.CheckAccess())
            {
                _surface.Close();
            }
            else
            {
                _surface.Dispatcher.BeginInvoke(new Action(_surface.Close));
            }
        }
    }
}
