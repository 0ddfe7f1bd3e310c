/*
 * An overlay surface whose highlight colour, highlight border width and menu hold timer come from
 * UserSettings. The constructor applies all three and subscribes to SettingsChanged, and the
 * handler reapplies them, so edits to the settings take effect on a live surface.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;

using ArtOfTest.Common.Design.UI.RecordingSurface;
using ArtOfTest.Common.Surface;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Wpf.Descriptors;
using ArtOfTest.WebAii.Design.UI.MenuApplications;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using System.Windows.Media;



namespace ArtOfTest.WebAii.Design.UI.RecordingSurface
{
    /// <summary>
    /// Represents the recording surface which is used in the overlay mode for xaml and extended web recording
    /// </summary>
    internal class WebOverlaySurface : OverlaySurfaceBase
    {

        #region Constructor
        internal WebOverlaySurface(IRecordingManager manager, List<IMenuApplication> apps, UserSettings settings,
            DeltaPosition deltaPosition, bool coverFullScreen)
            : base(manager, apps, coverFullScreen)
        {
            _settings = settings;
            _settings.SettingsChanged += new EventHandler(_settings_SettingsChanged);
            SetColor();
            SetTimer();
            SetBorderWidth();
            _deltaPosition = deltaPosition;
        }
        #endregion

        #region Functions

        #region Event Handlers
        void _settings_SettingsChanged(object sender, EventArgs e)
        {
            SetColor();
            SetTimer();
            SetBorderWidth();

        }
        #endregion

        private void SetColor()
        {
            // The stored value is a packed ARGB integer. For example, 0xFF00FF00 unpacks to A 255,
            // R 0, G 255, B 0, and those channels are copied into a WPF colour.
            System.Drawing.Color clr = System.Drawing.Color.FromArgb(_settings.HighlightBorderColor);
            HighlightColor = System.Windows.Media.Color.FromArgb(clr.A, clr.R, clr.G, clr.B);
        }
        private void SetTimer()
        {
            // DEFECT#115578: converting to timespan in order to get accurate result
            Timer.Interval = System.TimeSpan.FromSeconds(_settings.MenuHoldTime);
        }
        private void SetBorderWidth()
        {
            HighlightBorderWidth = _settings.HighlightBorderSize;
        }


        #endregion

        #region Properties
        private UserSettings _settings;
        #endregion
    }
}
