/*
 * Shows a menu screen for choosing how an element is scrolled into view, keeping its state and
 * recording logic in a ScrollToVisibleMainViewModel stored as the DataContext. The IMenu
 * constructor creates that view model and asks it to refresh its content once the control is
 * loaded. Each double-click handler then delegates to one of the view model's record methods:
 * scroll to top, scroll to bottom, or scroll inside a virtualizing panel.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI.MenuApplications
{
    /// <summary>
    /// Interaction logic for ScrollToVisibleMain.xaml.
    /// </summary>
    internal partial class ScrollToVisibleMain : UserControl, ArtOfTest.Common.Surface.IWizzardScreen
    {
        /// <summary>
        /// Uses an as-cast, so it is null when DataContext holds anything else, including when only
        /// the parameterless constructor ran. The handlers below call through it without a check.
        /// </summary>
        ScrollToVisibleMainViewModel ViewModel
        {
            get { return this.DataContext as ScrollToVisibleMainViewModel; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ScrollToVisibleMain"/> class.
        /// </summary>
        public ScrollToVisibleMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the markup is built before DataContext is
        /// set and the Loaded handler is attached.
        /// </summary>
        public ScrollToVisibleMain(ArtOfTest.Common.Surface.IMenu menuHost) : this()
        {
            DataContext = new ScrollToVisibleMainViewModel(menuHost);
            Loaded += ScrollToVisibleMain_Loaded;
        }

        /// <summary>
        /// Runs every time the control raises Loaded, which WPF can do again if the control is
        /// removed from and re-added to the visual tree.
        /// </summary>
        void ScrollToVisibleMain_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel.RefreshContent();
        }

        #region IWizzardScreen Members

        public FrameworkElement Screen
        {
            get { return this; }
        }

        public Size RequestedSize
        {
            // Fixed 152 by 220 size, narrower than the mouse actions screen.
            get { return new Size(152, 220); }
        }

        public bool ShowExecuteButton
        {
            get { return false; }
        }

        /// <summary>
        /// Does nothing, and no execute button is shown; recording happens in the double-click
        /// handlers.
        /// </summary>
        public void Execute()
        {
        }

        public System.Windows.Media.Imaging.BitmapSource ApplicationIcon
        {
            get { return null; }
        }

        public System.Windows.Media.Imaging.BitmapSource ApplicationIconRollover
        {
            get { return null; }
        }

        public string ButtonToolTip
        {
            get { return String.Empty; }
        }
        #endregion

        void ElementTop_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ViewModel.RecordScrollToTopDescriptor();
        }

        void ElementBottom_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ViewModel.RecordScrollToBottomDescriptor();
        }

        void lbiScrollInContainer_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ViewModel.RecordScrollInVirtualizingPanel();
        }
    }
}
