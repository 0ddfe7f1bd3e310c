/*
 * An Image that shows one menu application's icon at 42x42, swaps to the rollover icon while
 * hovered and puts the app's DisplayName into the menu title. Leaving or pressing the image
 * restores the normal icon. In freeze mode, apps without freeze mode support ignore these events,
 * and ElementMenu handles the actual click on button-up.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ArtOfTest.WebAii.Win32;

namespace ArtOfTest.Common.Surface
{
    /// <summary>
    /// Helper class for the icons in the element menu
    /// </summary>
    internal class MenuAppImage : Image
    {
        private IMenuApplication _app;

        public MenuAppImage(IMenuApplication app)
        {
            _app = app;
            Initialize();
        }

        private void Initialize()
        {
            Source = _app.ApplicationIcon;
            Width = 42;
            Height = 42;
            MouseEnter += new MouseEventHandler(MenuAppImage_MouseEnter);
            MouseLeave += new MouseEventHandler(MenuAppImage_MouseLeave);
            MouseLeftButtonDown += new MouseButtonEventHandler(MenuAppImage_MouseLeftButtonDown);
        }

        private void MenuAppImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ArtOfTest.WebAii.Win32.Mouse.FreezeMode && !MenuApplication.SupportsFreezeMode)
            {
                return;
            }

            // Pressing restores the normal icon; the click action itself runs in ElementMenu.
            Source = _app.ApplicationIcon;
        }

        private void MenuAppImage_MouseLeave(object sender, MouseEventArgs e)
        {

            if (ArtOfTest.WebAii.Win32.Mouse.FreezeMode && !MenuApplication.SupportsFreezeMode)
            {
                return;
            }

            Source = _app.ApplicationIcon;
            // app.Menu is the menu passed to app.Initialize, which ElementMenu calls before it
            // creates this image.
            _app.Menu.TitleText = string.Empty;
        }

        private void MenuAppImage_MouseEnter(object sender, MouseEventArgs e)
        {

            if (ArtOfTest.WebAii.Win32.Mouse.FreezeMode && !MenuApplication.SupportsFreezeMode)
            {
                return;
            }

            Source = _app.ApplicationIconRollover;
            _app.Menu.TitleText = _app.DisplayName;
            Cursor = Cursors.Hand;
        }


        public IMenuApplication MenuApplication
        {
            get
            {
                return _app;
            }
            set
            {
                _app = value;
            }
        }

        
    }
}
