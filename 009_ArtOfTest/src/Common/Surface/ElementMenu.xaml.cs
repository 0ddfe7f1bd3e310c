/*
 * Shows a tray of application icons next to a highlighted element on a recording overlay and hosts
 * the screens of the chosen application. LoadApplications fixes the icon order, and
 * InitializeApplications wraps each app in a MenuAppImage. Show places the tray at a nub, filters
 * and dims the icons, and keeps the tray within the surface. A click dispatches on the app's
 * interface: command apps run at once, wizard apps push screens that slide in through storyboards,
 * and custom UI apps hand a control to the surface. While a wizard or custom app runs, recording
 * is switched off, and the earlier IsRecording value is restored when the app exits.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Collections.Generic;
using System.Windows.Media.Animation;
using ArtOfTest.WebAii.Win32;

using ArtOfTest.Common.Design.UI.RecordingSurface;

namespace ArtOfTest.Common.Surface
{
    internal partial class ElementMenu : UserControl, IMenu
    {
        /// <summary>
        /// Default and minimum tray size: the MenuWidth and MenuHeight setters never go below
        /// these, and GoBack returns to exactly this size when the last wizard screen is popped.
        /// </summary>
        public const double WIDTH = 152;
        public const double HEIGHT = 220;
        
        /// <summary>
        /// Raised by OnClosed, with a null sender, each time Close runs.
        /// </summary>
        public event EventHandler Closed;

        private IRecordingManager _manager;
        /// <summary>
        /// Value of IsRecording captured when a wizard or custom UI app starts; ExitApplication and
        /// UnLoadCustomUI write it back.
        /// </summary>
        private bool _managerWasRecording;
        /// <summary>
        /// Set by Show and re-initialized against the recording surface on every icon click, so
        /// Show must run before any click is handled.
        /// </summary>
        private HighlightInfo _currentElement;
        
        // Stores the applications that are in this tray
        private List<IMenuApplication> _applications;
        
        /// <summary>
        /// True only while a wizard app is running, from StartApplication until ExitApplication;
        /// custom UI apps never set it, so GoBack closes the tray for them instead of stepping
        /// back.
        /// </summary>
        private bool _appLoaded;
        
        // Stores a ref to the current app that is loaded
        private IMenuApplication _currentApp;

        // Backbutton image source
        private BitmapSource _backBtn;
        /// <summary>
        /// The normal and rollover back images are swapped by BackBtn_MouseEnter and
        /// BackBtn_MouseLeave.
        /// </summary>
        private BitmapSource _backBtnOver;

        // Maps a screen to panel and visa versa
        private Dictionary<IWizzardScreen, StackPanel> _wizzardScreens;
        /// <summary>
        /// The top of the stack is the screen now shown; GoBack pops it and restores the size and
        /// execute button of the screen beneath.
        /// </summary>
        private Stack<IWizzardScreen> _wizardStack;
        private OverlaySurfaceBase _surface;
        /// <summary>
        /// Exposed through IsDragHeaderHovering; set by the header and footer hover handlers and
        /// cleared while the pointer is over the back or execute button.
        /// </summary>
        private bool _isDragHeaderHovering = false;

        public ElementMenu(IRecordingManager manager, OverlaySurfaceBase surface)
        {
            InitializeComponent();

            _backBtn = new BitmapImage(new Uri(@"..\Resources\ElementMenu\back.png", UriKind.Relative));
            _backBtnOver = new BitmapImage(new Uri(@"..\Resources\ElementMenu\back_on.png", UriKind.Relative));


            _manager = manager;

            _applications = new List<IMenuApplication>();
            _wizzardScreens = new Dictionary<IWizzardScreen, StackPanel>();
            _wizardStack = new Stack<IWizzardScreen>();

            _surface = surface;

            // The header and footer strips both act as drag handles and share the same enter and
            // leave handlers.
            HeaderWidthController.MouseEnter += new MouseEventHandler(WidthController_MouseEnter);
            HeaderWidthController.MouseLeave += new MouseEventHandler(WidthController_MouseLeave);

            FooterWidthController.MouseEnter += new MouseEventHandler(WidthController_MouseEnter);
            FooterWidthController.MouseLeave += new MouseEventHandler(WidthController_MouseLeave);
        }

        private void WidthController_MouseLeave(object sender, MouseEventArgs e)
        {
            _isDragHeaderHovering = false;

        }
        private void WidthController_MouseEnter(object sender, MouseEventArgs e)
        {
            _isDragHeaderHovering = true;
            // Only a StackPanel sender gets the move cursor; any other sender just updates the
            // flag.
            if (sender is StackPanel)
            {
                (sender as StackPanel).Cursor = Cursors.SizeAll;
            }
        }

        public WrapPanel MenuRoot
        {
            get { return menuRoot; }
        }

        #region Loading Php apps

        /// <summary>
        /// Loads applications
        /// </summary>
        public void LoadApplications(bool loadCustom, List<IMenuApplication> apps)
        {
            // The order you add here determines the icon order
            // on the recording surface.
            _applications.Add(new AddToProjectElementsApp());
            _applications.Add(new LocateInDomApp());
            _applications.Add(new View3DFlyoutApp());


            _applications.Add(new VerificationBuilderApp());
            _applications.Add(new QuickTasksApp());

            // Caller-supplied apps sit between the built-in apps and AddManualStepApp, which is
            // added after them; list order becomes icon order.
            foreach (IMenuApplication app in apps)
            {
                _applications.Add(app);
            }

            _applications.Add(new AddManualStepApp());

            
            if (loadCustom)
            {
                LoadCustomApplications();
            }

            // Each call appends to _applications and to menuRoot, so calling LoadApplications a
            // second time adds a second set of icons.
            InitializeApplications();
        }

        private void InitializeApplications()
        {
            foreach (IMenuApplication app in _applications)
            {
                // Initialize runs before the icon is built and hands the app this menu;
                // MenuAppImage later reads app.Menu to set the title text.
                app.Initialize(this);
                MenuAppImage i = new MenuAppImage(app);
                // Clicks are acted on at button-up here, while MenuAppImage itself only swaps
                // images on button-down.
                i.MouseLeftButtonUp += new MouseButtonEventHandler(i_MouseLeftButtonUp);
                menuRoot.Children.Add(i);
            }
           
        }

        private void i_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // In freeze mode, apps without freeze mode support are dimmed by DisableFreezeModeApps
            // and ignore clicks.
            if (ArtOfTest.WebAii.Win32.Mouse.FreezeMode && !((MenuAppImage)sender).MenuApplication.SupportsFreezeMode)
            {
                return;
            }

            // Reset the highlight first to reflect latest element.
            ProcessApplicationClick(((MenuAppImage)sender).MenuApplication);
            
        }
        #endregion

        #region Loading custom apps
        /// <summary>
        /// Checks the interfaces in a fixed order: ICommandApp first, then IWizzardApp, then
        /// ICustomUIApp. An app that matches none of them gets only the element check.
        /// </summary>
        private void ProcessApplicationClick(IMenuApplication app)
        {
            // Check whether for STE that the element still exists. In some instances
            // this may not be valid, so we just check. If the element was found, then we can
            // continue
            _currentElement.Initialize(_manager.RecordingSurface);

            // A missing element shows an error and closes the tray before any app code runs.
            if(_currentElement.Element == null)
            {
                ArtOfTest.Common.Design.UI.MessageBoxes.ShowErrorDialog("This element cannot be found in the current page. There's probably a problem parsing the page source, make sure the source is valid!");
                Close();
                return;
            }

            if (app is ICommandApp)
            {
                // A true result closes the tray; false leaves it open on the icon view.
                bool someFlag = ((ICommandApp)app).Execute();
                if (someFlag)
                {
                    Close();
                }
            }
            else if (app is IWizzardApp)
            {
                StartApplication(app);
            }
            else if (app is ICustomUIApp)
            {
                LoadCustomUI(app);
            }
        }

        /// <summary>
        /// Unlike StartApplication, this leaves _appLoaded false, so the back button closes the
        /// tray, and Exit tears the app down through UnLoadCustomUI.
        /// </summary>
        public void LoadCustomUI(IMenuApplication app)
        {
            // Set the current application
            _currentApp = app;
            
            // Save whether the RecordingManager was recording
            // so we can set it back after we close
            _managerWasRecording = _manager.IsRecording;
            
            // Stop highlighting
            _manager.IsRecording = false;
            // The highlight surface stays hidden until UnLoadCustomUI shows it again.
            _surface.HideHighlightSurface();

            // Start the application, injecting this menu
            // so it can be shown again when the user returns
            UserControl c = ((ICustomUIApp)app).Start();

            // Show to the menu surface
            _surface.ShowMenuAppUI(c);
        }
        /// <summary>
        /// Reverses LoadCustomUI: it empties the surface container, lets the app exit, shows the
        /// highlight again and restores recording. _currentApp must still be the custom app here
        /// because it is cast.
        /// </summary>
        private void UnLoadCustomUI()
        {
            _surface.Surface.MenuAppContainer.Content = null;
            ((ICustomUIApp)_currentApp).Exit();
            _surface.ShowHighlightSurface();
            _currentApp = null;
            
            _appLoaded = false;
            
            // Put the value of whether the recordinManager was recording back
            _manager.IsRecording = _managerWasRecording;
        }
        #endregion

        #region Loading php app interactions
        private void StartApplication(IMenuApplication app)
        {
            // Set before Start is called, so GoForward calls made by the app from then on are
            // accepted.
            _appLoaded = true;

            // Set the current application
            _currentApp = app;
            
            // Save whether the RecordingManager was recording
            // so we can set it back after we close
            _managerWasRecording = _manager.IsRecording;
            
            // Stop highlighting
            _manager.IsRecording = false;

            // Call the application and ask it to transition
            // this tray to whatever it needs
            LoadAndTransitionUI(((IWizzardApp)app).Start());
        }

        private void button_Click(object sender, MouseButtonEventArgs e)
        {
            GoBack();
        }

        /// <summary>
        /// User clicked to go to the previous screen
        /// </summary>
        public void GoBack()
        {
            // With no wizard app loaded, the back button closes the tray.
            if (_appLoaded)
            {
                // TransitionBack slides the popped panel out; its first key frame gets the same
                // offset that Transition used for that screen, for example -300 for a 300-wide
                // screen.
                Storyboard b = (Storyboard)FindResource("TransitionBack");

                // The popped screen's panel stays cached in _wizzardScreens, so moving forward to
                // the same screen again reuses it.
                IWizzardScreen ui = _wizardStack.Pop();

                // Get the screen size of this ui (and account for the padding)
                ((SplineDoubleKeyFrame)((DoubleAnimationUsingKeyFrames)b.Children[0]).KeyFrames[0]).Value = -Math.Abs(ui.RequestedSize.Width - (WIDTH + 1)) + -(WIDTH + 1);

                ((DoubleAnimationUsingKeyFrames)b.Children[0]).SetValue(Storyboard.TargetNameProperty, _wizzardScreens[ui].Name);

                // An empty stack means the first screen was left, so the tray shrinks to the icon
                // size and the execute button is hidden.
                if (_wizardStack.Count == 0)
                {
                    // Resize to small app size.
                    Resize(HEIGHT, WIDTH);
                    ExecuteBtn.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // the app might ask us to change mode for its UI
                    IWizzardScreen prevScreen = _wizardStack.Peek();
                    
                    // Resize to previous app size.
                    Resize(prevScreen.RequestedSize.Height, _wizardStack.Peek().RequestedSize.Width);
                    // The execute button is rebuilt from the screen now on top, matching what
                    // LoadAndTransitionUI set when that screen was first shown.
                    ExecuteBtn.Visibility = (prevScreen.ShowExecuteButton) ? Visibility.Visible : Visibility.Collapsed;
                    ExecuteBtn.Source = prevScreen.ApplicationIcon;
                    ExecuteBtn.ToolTip = prevScreen.ButtonToolTip;
                    
                    
                }
                // The animation starts before ExitApplication clears the panels.
                b.Begin();

                // Leaving the last screen ends the app; ExitApplication then finds an empty stack
                // and only does the clean-up.
                if (_wizardStack.Count == 0)
                {
                    ExitApplication();
                }
            }
            else
            {
                Close();
            }
        }
        /// <summary>
        /// Pops every remaining screen through GoBack. When the last one is popped, GoBack calls
        /// ExitApplication again; that nested call finds the stack empty and performs the clean-up,
        /// so the code after the loop then runs a second time over collections that are already
        /// empty.
        /// </summary>
        private void ExitApplication()
        {
            while (_wizardStack.Count != 0)
            {
                GoBack();
            }

            // Clear the caches for the app
            foreach (KeyValuePair<IWizzardScreen, StackPanel> kvp in _wizzardScreens)
            {
                kvp.Value.Children.Clear();
                // The names were registered by LoadAndTransitionUI so storyboards could target the
                // panels; unregistering them keeps the name scope in step with the emptied cache.
                UnregisterName(kvp.Value.Name);
            }
            _wizzardScreens.Clear();
            _wizardStack.Clear();

            _appLoaded = false;

            // Removes the cached panels from the visual tree, so the next app starts with an empty
            // container.
            WizzardScreenContainer.Children.Clear();

            _currentApp = null;

            // Put the value of whether the recordinManager was recording back
            _manager.IsRecording = _managerWasRecording;
        }

        /// <summary>
        /// Called by an application to go forward to another screen.
        /// </summary>
        /// <param name="ui"></param>
        public void GoForward(IWizzardScreen ui)
        {
            // Ignored unless a wizard app is running.
            if (_appLoaded)
            {
                LoadAndTransitionUI(ui);
            }
        }

        /// <summary>
        /// Builds or reuses the panel for a screen, slides it in with the Transition storyboard and
        /// sizes the tray to the screen's requested size. The screen is pushed last, so the top of
        /// the stack matches the screen on display.
        /// </summary>
        private void LoadAndTransitionUI(IWizzardScreen screen)
        {
            
            // Get the screen's requested size
            double requestedWidth = screen.RequestedSize.Width;
            double requestedHeight = screen.RequestedSize.Height;
            
            // Each screen object gets one panel; a screen already in the cache keeps its panel and
            // its registered name.
            if (!_wizzardScreens.ContainsKey(screen))
            {
                // First, load the ui into a StackPanel
                StackPanel p = new StackPanel();
                p.Width = requestedWidth;
                p.Height = requestedHeight;
                
                // Set a translatetransform on the panel so we can transition the panel
                // easily.
                p.RenderTransform = new TranslateTransform();

                // Give a random name
                p.Name = "_" + System.IO.Path.GetFileNameWithoutExtension(System.IO.Path.GetRandomFileName());

                // Put the UI into the StackPanel
                p.Children.Add(screen.Screen);

                // Add this stackPanel to the cache so we can reuse it when we transition back
                // to it
                _wizzardScreens.Add(screen, p);
                WizzardScreenContainer.Children.Add(p);
                // The random name built above starts with an underscore, since a WPF element name
                // may not start with a digit. It is registered in this control's name scope so
                // Storyboard.TargetName can resolve the panel.
                RegisterName(p.Name, p);
            }

            // The shared Transition storyboard is retargeted on every call. Its second key frame
            // gets -|w - 153| - 153, where 153 is WIDTH + 1: a 300-wide screen gives -147 - 153 =
            // -300, and a 100-wide screen gives -53 - 153 = -206. Widths of 153 and up map to
            // exactly -w.
            Storyboard s = (Storyboard)FindResource("Transition");

            // Register the target object
            ((DoubleAnimationUsingKeyFrames)s.Children[0]).SetValue(Storyboard.TargetNameProperty, _wizzardScreens[screen].Name);

            // Set the offset position to one outside of the width of the current screen
            // remember to also maintain the anomaly
            ((SplineDoubleKeyFrame)((DoubleAnimationUsingKeyFrames)s.Children[0]).KeyFrames[1]).Value = -Math.Abs(requestedWidth - (WIDTH + 1)) + -(WIDTH + 1);
            
            // The execute button reflects the screen being shown; the ExecBtn handlers act on
            // whatever screen is on top of the stack.
            ExecuteBtn.Visibility = (screen.ShowExecuteButton) ? Visibility.Visible : Visibility.Collapsed;
            ExecuteBtn.Source = screen.ApplicationIcon;
            ExecuteBtn.ToolTip = screen.ButtonToolTip;


            s.Begin();

            
            // Resize 
            Resize(requestedHeight, requestedWidth); 

            // Pushed after the animation and resize, so GoBack later pops this screen first.
            _wizardStack.Push(screen);
        }
        #endregion

        public void LoadCustomApplications()
        {
        }

        public OverlaySurfaceBase Surface
        {
            get
            {
                return _surface;
            }
        }

        /// <summary>
        /// Gets and sets the applications
        /// </summary>
        public List<IMenuApplication> Applications
        {
            get
            {
                return _applications;
            }
            set
            {
                _applications = value;
            }
        }

        /// <summary>
        /// The getter adds the header and footer heights to the content height, so it reads back
        /// more than was set. For example, with both strips 20 high, setting 220 reads back 260.
        /// </summary>
        public double MenuHeight
        {
            get
            {
                return MenuRootAndTitleContainer.Height +
                    HeaderWidthController.Height +
                    FooterWidthController.Height;
            }
            set
            {
                // Heights at or below 220 are raised to 220.
                if (value <= HEIGHT)
                {
                    MenuRootAndTitleContainer.Height = HEIGHT;
                    WizzardScreenContainer.Height = HEIGHT;
                }
                else
                {
                    MenuRootAndTitleContainer.Height = value;
                    WizzardScreenContainer.Height = value;
                }
            }
        }

        public double MenuWidth
        {
            get
            {
                return this.Width;
            }
            set
            {
                // At or below 152 the tray uses its base layout: drag strips 104 wide, containers
                // 152 wide, and the control 154 wide, two more than the containers.
                if (value <= WIDTH)
                {
                    
                    HeaderWidthController.Width = 104;
                    FooterWidthController.Width = 104;
                    WizzardScreenContainer.Width = WIDTH;
                    MenuRootAndTitleContainer.Width = WIDTH;

                    this.Width = WIDTH + 2;

                }
                else
                {
                    
                    // Extra width goes to the drag strips. A value of 300 gives strips 300 - 154 +
                    // 104 = 250 wide, containers 298 wide and a control width of 300.
                    HeaderWidthController.Width = value - (WIDTH + 2) +  104;
                    FooterWidthController.Width = value - (WIDTH + 2) + 104;
                    WizzardScreenContainer.Width = value - 2;
                    MenuRootAndTitleContainer.Width = value - 2;
                    this.Width = value;
                }
            }
        }

        public IRecordingManager Manager
        {
            get
            {
                return _manager;
            }
            set
            {
                _manager = value;
            }
        }

        public HighlightInfo CurrentElement
        {
            // Assigned by Show; ProcessApplicationClick re-initializes it before use.
            get { return _currentElement; }
            set { _currentElement = value; }
        }

        string IMenu.TitleText
        {
            get { return TitleText.Text; }
            set { TitleText.Text = value; }
        }

        public bool IsDragHeaderHovering
        {
            get { return _isDragHeaderHovering; }
            set { _isDragHeaderHovering = value; }
        }
        #region Show Hide
        public void Show(HighlightInfo currentElement, Canvas parentCanvas, INub nub)
        {
            // if the app was loaded, we need to return to the
            // first screen pretty quickly        
            if (_appLoaded)
            {
                // Returns the tray to its icon view before it is reused for another element.
                ExitApplication();
            }

            _currentElement = currentElement;

            // The tray is added to the canvas once and afterwards only repositioned; Hide does not
            // remove it.
            if (!parentCanvas.Children.Contains(this))
            {
                parentCanvas.Children.Add(this);
            }
            // Gives the nub's origin in canvas coordinates, which is rounded to whole pixels
            // below.
            GeneralTransform trans = nub.Nub.TransformToAncestor(parentCanvas);
            Point p = trans.Transform(new Point(0, 0));
            // A TranslatorNub puts the tray at the nub's bottom-right corner, pulled in by 5; any
            // other nub puts it 32 past the nub's origin. For example, a 16x16 TranslatorNub at
            // (100, 40) places the tray at (111, 51).
            if (nub is TranslatorNub)
            {
                Canvas.SetTop(this, (Math.Round(p.Y, 0) + (nub.Nub.Height)) - 5);
                Canvas.SetLeft(this, (Math.Round(p.X, 0) + (nub.Nub.Width)) - 5);    
            }
            else
            {
                Canvas.SetTop(this, (Math.Round(p.Y, 0) + (32)));
                Canvas.SetLeft(this, (Math.Round(p.X, 0) + (32)));
            }
            _surface.UpdateElementMenu();
            HideTechnologySpecificApps(_currentElement);
            DisableFreezeModeApps();
            // Runs after the Canvas.SetLeft and SetTop calls above because it reads those
            // positions.
            DetectBoundries();
            Show();
        }

        /// <summary>
        /// Resets every icon to full opacity. Then, in freeze mode only, it dims to 0.25 the icons
        /// of apps that lack freeze mode support, matching icons to apps by reference.
        /// </summary>
        private void DisableFreezeModeApps()
        {
            foreach (UIElement i in menuRoot.Children)
            {
                ((MenuAppImage)i).Opacity = 1;
            }


            if (ArtOfTest.WebAii.Win32.Mouse.FreezeMode)
            {
                foreach (IMenuApplication app in _applications)
                {
                    if (!app.SupportsFreezeMode)
                    {
                        foreach (UIElement i in menuRoot.Children)
                        {
                            if (((MenuAppImage)i).MenuApplication == app)
                            {
                                ((MenuAppImage)i).Opacity = .25;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Makes every icon visible again, then collapses the icons of technology-specific apps
        /// whose Technology differs from the element's TechnologyType. currentElement.Element is
        /// dereferenced here, so it must be set.
        /// </summary>
        private void HideTechnologySpecificApps(HighlightInfo currentElement)
        {
            foreach (UIElement i in menuRoot.Children)
            {
                ((MenuAppImage)i).Visibility = Visibility.Visible;
            }

            foreach (IMenuApplication app in _applications)
            {
                if (app.TechnologySpecific && currentElement.Element.TechnologyType != app.Technology)
                {
                    //If the tech type is different we should hide the Icon
                    foreach (UIElement i in menuRoot.Children)
                    {
                        if (((MenuAppImage)i).MenuApplication == app)
                        {
                            ((MenuAppImage)i).Visibility = Visibility.Collapsed;
                        }
                    }
                } 
            }
        }

        /// <summary>
        /// Tears down whichever kind of app is running, then closes. ExitApplication clears
        /// _currentApp, so at most one of the two branches runs.
        /// </summary>
        public void Exit()
        {
            // Check if app is waiting
            if (_currentApp is IWizzardApp)
            {
                ExitApplication();
            }

            if(_currentApp is ICustomUIApp)
            {
                UnLoadCustomUI();
            }
            
            Close();
        }
        
        /// <summary>
        /// Resizes the tray and adjusts its location based on screen size
        /// </summary>
        /// <param name="height"></param>
        /// <param name="width"></param>
        public void Resize(double height, double width)
        {
            // Width is set before height, and the boundary check runs last so it sees the new
            // size; note the height-first parameter order.
            MenuWidth = width;
            MenuHeight = height;

            DetectBoundries();
        }

        /// <summary>
        /// Only starts the Hide storyboard; the control stays on its canvas.
        /// </summary>
        public void Hide()
        {
            Storyboard sbx = (Storyboard)FindResource("Hide");
            BeginStoryboard(sbx);
        }
        public void Close()
        {
            // Closed is raised right after the Hide animation starts, not when it finishes.
            Hide();
            OnClosed();
        }

        /// <summary>
        /// Keeps the tray inside the surface by shifting it left and up by however far it extends
        /// past the right or bottom edge. If a left or top corner lies outside, no branch moves the
        /// tray.
        /// </summary>
        public void DetectBoundries()
        {
            Rect r;
            // A full-screen surface uses its own Left and Top as the origin; otherwise the tray's
            // canvas position is compared with a rectangle starting at 0,0.
            if(_surface.CoversFullScreen)
            {
                r = new Rect(_surface.Surface.Left, _surface.Surface.Top, _surface.Surface.Width, _surface.Surface.Height);
            }
            else
            {
                r = new Rect(0, 0, _surface.Surface.Width, _surface.Surface.Height);
            }
                
            // MenuWidth and MenuHeight include the drag strips, so the whole tray is tested.
            Rect me = new Rect(new Point(Canvas.GetLeft(this),
                                        Canvas.GetTop(this)), 
                                        new Size(this.MenuWidth, this.MenuHeight));

            
            // Every branch reads this original rectangle even after a move, but the corner
            // conditions exclude one another, so at most one branch shifts the tray.
            if(!r.Contains(me))
            {
                // See where we don't contain
                bool topLeft = r.Contains(me.TopLeft);
                bool topRight = r.Contains(me.TopRight);
                bool botLeft = r.Contains(me.BottomLeft);
                bool botRight = r.Contains(me.BottomRight);

                if (!(topRight || botRight))
                    // only left clump or empty
                {
                    if(topLeft)
                    {
                        if(botLeft)
                        {
                            // Left clump, just move over to the right as much as possible
                            double WidthHidden = me.Right - r.Right;
                            // For example, with the surface's right edge at 800 and the tray
                            // spanning 700 to 854, 54 is hidden, so the tray moves to a left of
                            // 646.
                            Canvas.SetLeft(this, Canvas.GetLeft(this) - WidthHidden);
                        }
                        else
                        {
                            // We were empty...just position in the top left, should never
                            // happen
                        }
                    }
                }

                if (!(topRight || botRight || botLeft))
                    // only left top
                {
                    if (topLeft)
                    {
                        // push right and bottom

                        // Left clump, just move over to the right as much as possible
                        double WidthHidden = me.Right - r.Right;
                        Canvas.SetLeft(this, Canvas.GetLeft(this) - WidthHidden);

                        double heightHidden = me.Bottom - r.Bottom;
                        Canvas.SetTop(this, Canvas.GetTop(this) - heightHidden);
                    }
                }

                if (!botRight && !botLeft)
                    // only top
                {
                    if (topRight)
                    {
                        if (topLeft)
                        {
                            // top clump, move window up
                            double heightHidden = me.Bottom - r.Bottom;
                            Canvas.SetTop(this, Canvas.GetTop(this) - heightHidden);
                        }
                        else
                        {
                            // We were empty...just position in the top left, should never
                            // happen
                        }
                    }
                }
                // With no corner inside, the tray is pulled back by its overflow on both axes, as
                // in the top-left-only case.
                if (!(topLeft || topRight || botRight || botLeft))
                {
                    // completely off the right & bottom
                    // Left clump, just move over to the right as much as possible
                    double WidthHidden = me.Right - r.Right;
                    Canvas.SetLeft(this, Canvas.GetLeft(this) - WidthHidden);

                    double heightHidden = me.Bottom - r.Bottom;
                    Canvas.SetTop(this, Canvas.GetTop(this) - heightHidden);
                }
            }
        }

        public void Show()
        {
            Storyboard sbx = (Storyboard)FindResource("Show");
            BeginStoryboard(sbx); 
        }
        #endregion

        #region Events
        protected void OnClosed()
        {
            if (Closed != null)
            {
                Closed(null, new EventArgs());
            }
        }
        
        #endregion

        #region Backbutton actions
        private void BackBtn_MouseEnter(object sender, MouseEventArgs e)
        {
            // Clearing the drag flag here stops the header under the back button from counting as
            // a drag handle; leaving the button sets the flag again.
            _isDragHeaderHovering = false;
            BackBtn.Source = _backBtnOver;
            BackBtn.Cursor = Cursors.Hand;
        }

        private void BackBtn_MouseLeave(object sender, MouseEventArgs e)
        {
            _isDragHeaderHovering = true;
            BackBtn.Source = _backBtn;
        }
        #endregion

        private void BackBtn_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            GoBack();
            
        }
        #region Execute action

        private void ExecBtn_MouseEnter(object sender, MouseEventArgs e)
        {


            // Shows the rollover icon of the screen on top of the stack; with no screen, the icon
            // is left unchanged.
            _isDragHeaderHovering = false;
            ExecuteBtn.Cursor = Cursors.Hand;
            try
            {
                if (_wizardStack.Count > 0)
                {
                    ExecuteBtn.Source = _wizardStack.Peek().ApplicationIconRollover;
                }
            }
            catch (InvalidOperationException)
            { /*do nothing*/ }

        }
        private void ExecBtn_MouseLeave(object sender, MouseEventArgs e)
        {
            _isDragHeaderHovering = true;
            try
            {
                if (_wizardStack.Count > 0)
                {
                    ExecuteBtn.Source = _wizardStack.Peek().ApplicationIcon;
                }
            }
            catch (InvalidOperationException)
            { /* do nothing */}


        }

        private void ExecBtn_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Runs the top screen's Execute; nothing happens when no wizard screen is shown.
                if (_wizardStack.Count > 0)
                {
                    _wizardStack.Peek().Execute();
                }
            }
            catch (InvalidOperationException)
            {
                /*do nothing*/
            }

        }
        #endregion

        private System.Drawing.Bitmap _currentElementOldBitmap;
        private BitmapSource _currentElementBitmap;

        public System.Drawing.Bitmap CurrentElementOldBitmap
        {
            get { return _currentElementOldBitmap; }
            set { _currentElementOldBitmap = value; }
        }
        public BitmapSource CurrentElementBitmap
        {
            get
            {
                return _currentElementBitmap;
            }
            set
            {
                _currentElementBitmap = value;
            }
        }

        public void LoadEffect(IHighlightEffect effect, HighlightInfo currentInfo)
        {
            // Only the effect is passed on to the surface.
            _surface.LoadEffect(effect);
        }

        public BitmapSource GetElementImage(System.Drawing.Rectangle r)
        {
            return _surface.GetBitmapSource(r);
        }
    }
}
