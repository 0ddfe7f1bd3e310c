/*
 * A WPF user control that acts as a wizard screen. It hands itself to the host as the screen
 * content, and it takes its requested size from its own Width and Height. It has no execute
 * action, no execute button, no icons and no tooltip. Its only behaviour is a set of paired mouse
 * handlers that change a named element's opacity on left-button press and reset it on release.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using ArtOfTest.Common.Surface;
using System.Windows.Media.Imaging;

namespace ArtOfTest.WebAii.Design.UI.MenuApplications
{
    /// <summary>
    /// Designer code behind for DragDropMain.xaml
    /// </summary>
    public partial class DragDropMain : UserControl, IWizzardScreen
    {
        #region Init
        /// <summary>
        /// Main constructor
        /// </summary>
        public DragDropMain()
        {
            InitializeComponent();
        }
        #endregion

        #region IWizzardScreen Members

        /// <summary>
        /// Gets the screen content element
        /// </summary>
        public FrameworkElement Screen
        {
            // The control itself is the content, so the host places this instance directly.
            get { return this; }
        }

        /// <summary>
        /// Gets the requested size of this screen element
        /// </summary>
        public Size RequestedSize
        {
            // Width and Height are NaN unless set in XAML or code, so the size is only meaningful
            // when both are set explicitly.
            get { return new Size(this.Width,this.Height); }
        }


        #region
        /// <summary>
        /// Has no body, matching ShowExecuteButton returning false.
        /// </summary>
        public void Execute()
        {
        }

        public bool ShowExecuteButton
        {
            get { return false; }
        }
        #endregion


        public BitmapSource ApplicationIcon
        {
            // Both icon properties return null and the tooltip is empty.
            get { return null; }
        }

        public BitmapSource ApplicationIconRollover
        {
            get { return null; }
        }

        public string ButtonToolTip
        {
            get { return string.Empty; }
        }

        #endregion

        /// <summary>
        /// Press raises btnWindow's opacity and release drops it to nearly zero, so it shows only
        /// while held; btnElement works the same way.
        /// </summary>
        private void btnWindow_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            btnWindow.Opacity=100;
        }

        private void btnWindow_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            btnWindow.Opacity=0.000001;
        }

        private void btnElement_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            btnElement.Opacity = 100;
        }

        private void btnElement_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            btnElement.Opacity = 0.000001;
        }

        /// <summary>
        /// Press sets the opacity to 25 and release restores it to 100; btnSelectNewDrop does the
        /// same with 50.
        /// </summary>
        private void btnSelectNewDrag_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            btnSelectNewDrag.Opacity = 25;
        }

        private void btnSelectNewDrag_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            btnSelectNewDrag.Opacity = 100;
        }

        private void btnSelectNewDrop_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            btnSelectNewDrop.Opacity = 50;
        }

        private void btnSelectNewDrop_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            btnSelectNewDrop.Opacity = 100;
        }
    }
}
