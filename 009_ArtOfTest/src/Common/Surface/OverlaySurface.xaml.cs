/*
 * A WPF window that pairs itself with an OverlaySurfaceNativeWindow. The constructor only loads
 * the XAML. The wrapper is built in OnSourceInitialized and kept in a field, after the base call
 * has run.
 */
namespace ArtOfTest.Common.Surface
{
    #region Using Directives

    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Interop;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;
    using ArtOfTest.Common.Design;
    using Microsoft.Win32;
    using System.Windows.Shell;

    #endregion

    #region OverlaySurface Class

    /// <summary>
    /// Interaction logic for OverlaySurface.xaml
    /// </summary>
    public partial class OverlaySurface : Window
    {
        #region Fields

        internal const string OverlayTitle = "OverlaySurface";
        /// <summary>
        /// Stays null until OnSourceInitialized runs. The field keeps the wrapper reachable for as
        /// long as the window is.
        /// </summary>
        private OverlaySurfaceNativeWindow _nativeWindow;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        internal OverlaySurface()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// When source is initialized
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // Created here rather than in the constructor because WPF calls OnSourceInitialized
            // only after the window's Win32 handle source exists.
            _nativeWindow = new OverlaySurfaceNativeWindow(this);
        }

        #endregion
    }

    #endregion
}
