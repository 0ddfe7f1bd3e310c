/*
 * A side menu control that is placed vertically centred on a canvas and acts on the element
 * currently highlighted on the overlay surface. Its three images switch between hover and normal
 * pictures on mouse enter and leave. Each menu action first initializes the surface's current
 * highlight info from the manager's recording surface, then adds the element, opens a 3D view, or
 * locates it in the DOM. Show adds the control to the canvas once, positions it and runs the
 * "Show" storyboard, while Hide only runs the "Hide" storyboard.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using ArtOfTest.Common.Design.UI.RecordingSurface;
using ArtOfTest.Common.Win32;
using System.Windows.Media.Imaging;
using System;

namespace ArtOfTest.Common.Surface
{
    /// <summary>
    /// Interaction logic for DropMenu.xaml
    /// </summary>
    internal partial class DropMenu : UserControl
    {
        /// <summary>
        /// Hover and normal image pairs for the three menu images, loaded once in the constructor
        /// so the mouse handlers only swap references.
        /// </summary>
        private readonly ImageSource topOver;
        private readonly ImageSource topOut;
        private readonly ImageSource middleOver;
        private readonly ImageSource middleOut;
        private readonly ImageSource bottomOver;
        private readonly ImageSource bottomOut;
        private readonly IRecordingManager _manager;
        private readonly OverlaySurfaceBase _surface;

        public DropMenu(IRecordingManager manager, OverlaySurfaceBase surface)
        {
            InitializeComponent();
            _manager = manager;
            _surface = surface;
            topOver = new BitmapImage(new Uri(@"..\Resources\DropMenu\left_menu.topcap_on.png", UriKind.Relative));
            topOut = new BitmapImage(new Uri(@"..\Resources\DropMenu\left_menu.topcap.png", UriKind.Relative));
            middleOver = new BitmapImage(new Uri(@"..\Resources\DropMenu\left_menu.add_on.png", UriKind.Relative));
            middleOut = new BitmapImage(new Uri(@"..\Resources\DropMenu\left_menu.add.png", UriKind.Relative));
            bottomOver = new BitmapImage(new Uri(@"..\Resources\DropMenu\left_menu.bottomcap_on.png", UriKind.Relative));
            bottomOut = new BitmapImage(new Uri(@"..\Resources\DropMenu\left_menu.bottomcap.png", UriKind.Relative));
        }

        private void topcap_MouseEnter(object sender, MouseEventArgs e)
        {
            topcap.Source = topOver;
        }

        private void topcap_MouseLeave(object sender, MouseEventArgs e)
        {
            topcap.Source = topOut;
        }

        private void add_MouseEnter(object sender, MouseEventArgs e)
        {
            add.Source = middleOver;
        }

        private void add_MouseLeave(object sender, MouseEventArgs e)
        {
            add.Source = middleOut;
        }
        private void bottom_MouseEnter(object sender, MouseEventArgs e)
        {
            bottom.Source = bottomOver;
        }

        private void bottom_MouseLeave(object sender, MouseEventArgs e)
        {
            bottom.Source = bottomOut;
        }

        private void addToElements_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Each action handler refreshes the highlight info from the recording surface before
            // it reads Element.
            _surface.CurrentHighlightInfo.Initialize(_manager.RecordingSurface);
            _manager.AddIndependentElement(_surface.CurrentHighlightInfo.Element, null);
            // The element menu is closed once the element has been added.
            _surface.ElementMenu.Exit();
        }

        private void show3D_MouseUp(object sender, MouseButtonEventArgs e)
        {
            _surface.CurrentHighlightInfo.Initialize(_manager.RecordingSurface);
            // The menu's current element is set before the flyout app is initialized with that
            // menu.
            _surface.ElementMenu.CurrentElement = _surface.CurrentHighlightInfo;

            View3DFlyoutApp app = new View3DFlyoutApp();
            app.Initialize(_surface.ElementMenu);
            // Unlike the other actions, this one leaves the element menu open and loads the 3D
            // flyout into it.
            _surface.ElementMenu.LoadCustomUI(app);
        }

        private void locateInDom_MouseUp(object sender, MouseButtonEventArgs e)
        {
            _surface.CurrentHighlightInfo.Initialize(_manager.RecordingSurface);
            // A null element skips the DOM lookup, but the menu is still exited.
            if(_surface.CurrentHighlightInfo.Element != null)
            {
                _manager.LocateInDOM(_surface.CurrentHighlightInfo.Element);
            }
            _surface.ElementMenu.Exit();
        }

        public void Show(Window window, Canvas parentContainer, bool screenRelative)
        {
            // The Contains check lets Show be called again after Hide without adding the same
            // control to the canvas twice.
            if (!parentContainer.Children.Contains(this))
                parentContainer.Children.Add(this);

            if (screenRelative)
            {
                // The screen is chosen from the cursor position, so the menu appears at the left
                // edge of the monitor that holds the cursor.
                System.Windows.Forms.Screen scr = System.Windows.Forms.Screen.FromPoint(System.Windows.Forms.Cursor.Position);
                Canvas.SetLeft(this, scr.Bounds.Left);
                // Top is the screen's top edge plus half the height minus 143; a 1080-pixel screen at zero gives 397.
                Canvas.SetTop(this, scr.Bounds.Top + scr.Bounds.Height / 2 - 143);
            }
            else
            {
                Canvas.SetLeft(this, 0);
                // For a window that is 800 high, the top is 400 - 143 = 257.
                Canvas.SetTop(this, window.Rectangle.Height / 2 - 143);
            }

            // FindResource throws if no "Show" resource is found, and the cast requires that
            // resource to be a Storyboard.
            Storyboard storyboard = (Storyboard)FindResource("Show");
            BeginStoryboard(storyboard);
        }

        public void Hide()
        {
            // Hide only animates, so the control stays in its canvas and the next Show does not
            // add it again.
            Storyboard storyboard = (Storyboard)FindResource("Hide");
            BeginStoryboard(storyboard);
        }
    }
}
