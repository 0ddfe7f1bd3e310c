using System.Windows.Controls;
using ArtOfTest.Common.Design.UI.RecordingSurface;
using ArtOfTest.Common.Win32;
using System;
using ArtOfTest.Common.Design.LocationValidator;
using Rectangle=ArtOfTest.Common.Rectangle;
using System.Windows;

namespace ArtOfTest.Common.Surface
{
    /// <summary>
    /// Represents an overlay surface Window.
    /// </summary>
    public partial class OverlaySurface
    {
        /// <summary>
        /// Matches the Title set in OverlaySurface.xaml.
        /// </summary>
        internal const string OverlayTitle = "OverlaySurface";

        private OverlaySurfaceNativeWindow _nativeWindow;

        /// <summary>
        /// Initializes a new instance of the OverlaySurface class.
        /// </summary>
        internal OverlaySurface()
        {
            InitializeComponent();
        }

        /// <remarks/>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // Created here rather than in the constructor because the window handle exists only
            // once the source is initialized.
            _nativeWindow = new OverlaySurfaceNativeWindow(this);
        }
    }
}
