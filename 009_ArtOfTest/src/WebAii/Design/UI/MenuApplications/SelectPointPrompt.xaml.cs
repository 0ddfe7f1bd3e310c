/*
 * Standalone prompt that shows a background image with two almost invisible buttons over it.
 * Releasing the left mouse button on the window button raises OK, and releasing it on the element
 * button raises Cancel. Each button shows only while it is pressed. Initialize sets the
 * background, LoadApplication resets both buttons to hidden and returns the control, and Close
 * only raises OnClose.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using ArtOfTest.Common.Surface;

namespace ArtOfTest.WebAii.Design.UI.MenuApplications
{
    public partial class SelectPointPrompt : UserControl, IStandaloneApp
    {
        #region Methods

        /// <summary>
        /// Replaces the background image the buttons sit over; it can be called again to swap the
        /// image.
        /// </summary>
        public void Initialize(System.Windows.Media.Imaging.BitmapSource background)
        {
            this.backgroundImage.Source = background;
        }

        #region Events

        public event EventHandler OK;

        public event EventHandler Cancel;

        public SelectPointPrompt()
        {
            InitializeComponent();
            // The tiny opacity makes both buttons practically invisible over the background image
            // until they are pressed.
            this.windowButton.Opacity = 0.000001;
            this.elementButton.Opacity = 0.000001;
        }

        private void windowButton_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Any opacity above 1 renders as fully opaque, so the button shows completely while it
            // is held down.
            this.windowButton.Opacity = 100;
        }


        private void windowButton_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.windowButton.Opacity = 0.000001;
            // The window button is hidden again first, then OK is raised.
            OnOK();
        }

        private void elementButton_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.elementButton.Opacity = 100;
        }

        private void elementButton_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.elementButton.Opacity = 0.000001;
            // The element button raises Cancel, so it gives no separate element choice.
            OnCancel();
        }

        protected void OnOK()
        {
            // The null check skips raising OK when no handler is subscribed; OnCancel does the
            // same for Cancel.
            if (OK != null)
            {
                OK(this, new EventArgs());
            }
        }

        protected void OnCancel()
        {
            if (Cancel != null)
            {
                Cancel(this, new EventArgs());
            }
        }

        #endregion

        #endregion

        #region IStandaloneApp Members

        public System.Windows.Controls.UserControl LoadApplication()
        {
            // Hides both buttons again, which clears any opacity left over from a press that never
            // got its release.
            this.windowButton.Opacity = 0.000001;
            this.elementButton.Opacity = 0.000001;
            return this;
        }

        public event EventHandler OnClose;

        public void Close()
        {
            // Only notifies listeners; this method itself does not remove or hide the control.
            if (OnClose != null) OnClose(this, new EventArgs());
        }

        #endregion
    }
}
