/*
 * A prompt that shows a supplied bitmap as its background, with two nearly invisible buttons laid
 * over it. Pressing a button makes it fully visible. Releasing it hides it again and raises OK for
 * the window button or Cancel for the element button. LoadApplication resets both buttons and
 * returns the control itself, and Close raises OnClose.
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
    public partial class SelectElementPrompt : UserControl, IStandaloneApp
    {
        public SelectElementPrompt()
        {
            InitializeComponent();
            // A near-zero opacity leaves the buttons practically invisible, so only the background
            // image appears to show.
            windowButton.Opacity = 0.000001;
            elementButton.Opacity = 0.000001;
        }

        public void Initialize(System.Windows.Media.Imaging.BitmapSource background)
        {
            this.backgroundImage.Source = background;
        }
        #region Property

        public event EventHandler OK;

        public event EventHandler Cancel;
        #endregion
        private void windowButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Any opacity of 1 or more renders fully opaque, so the button shows completely while
            // it is held down.
            windowButton.Opacity = 100;
        }

        private void windowButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            windowButton.Opacity = 0.000001;
            OnOK();
        }

        private void elementButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            elementButton.Opacity = 100;
        }

        /// <summary>
        /// Releasing the element button raises Cancel, not OK.
        /// </summary>
        private void elementButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            elementButton.Opacity = 0.000001;
            OnCancel();
        }

        protected void OnOK()
        {
            if (OK != null)
            {
                // The sender is this prompt, unlike the null sender used by SelectElementEffect.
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
        #region IStandaloneApp Members

        /// <summary>
        /// Restores the near-invisible state in case a press was never followed by a release, then
        /// hands back this control as the application UI.
        /// </summary>
        public UserControl LoadApplication()
        {
            windowButton.Opacity = 0.000001;
            elementButton.Opacity = 0.000001;
            return this;
        }

        public event EventHandler OnClose;

        public void Close()
        {
            if (OnClose != null)
            {
                OnClose(this, new EventArgs());
            }
        }

        #endregion
    }
}
