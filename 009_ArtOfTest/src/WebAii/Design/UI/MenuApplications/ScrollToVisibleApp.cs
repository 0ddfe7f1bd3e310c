/*
 * A wizard-style menu application scrolls the selected element into view, and the work is done by
 * ScrollToVisibleMain. This class builds that screen in Initialize and hands it out from Start as
 * the first screen. Its icons are resolved relative to the screen's base URI, so Initialize must
 * run before Start or the icon properties are used.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using ArtOfTest.Common.Surface;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Design.UI.MenuApplications
{
    /// <summary>
    /// This application will allow the user to scroll the selected element into view.
    /// </summary>
    class ScrollToVisibleApp : IWizzardApp
    {
        #region Members

        /// <summary>
        /// Also returned as DisplayName.
        /// </summary>
        public const string NAME = "Scroll Element";

        private IMenu _menuHost;

        private ScrollToVisibleMain _main;

        #endregion

        #region Implementation of IMenuApplication

        /// <summary>
        /// The first screen displayed.
        /// </summary>
        public IWizzardScreen Start()
        {
            // Returns the one instance built in Initialize every time, and null if Initialize has
            // not run.
            return _main;
        }

        /// <summary>
        /// Indicates wether this application supports Freezemode.
        /// </summary>
        public bool SupportsFreezeMode
        {
            get
            {
                return false;
            }
        }

        public void Initialize(IMenu menuHost)
        {
            _menuHost = menuHost;

            // The host is passed on so the screen can reach the current element through the same
            // menu.
            _main = new ScrollToVisibleMain(_menuHost);
        }

        public System.Windows.Media.Imaging.BitmapSource ApplicationIcon
        {
            get
            {
                // The image file name is resolved against the base URI of _main, so this getter
                // depends on Initialize having created the screen.
                return new System.Windows.Media.Imaging.BitmapImage(new Uri(BaseUriHelper.GetBaseUri(_main), "button_scroll2visable.png"));
            }
        }

        public System.Windows.Media.Imaging.BitmapSource ApplicationIconRollover
        {
            get
            {
                return new System.Windows.Media.Imaging.BitmapImage(new Uri(BaseUriHelper.GetBaseUri(_main), "button_scroll2visable_on.png"));
            }
        }

        public string DisplayName
        {
            get { return NAME; }
        }

        public IMenu Menu
        {
            get { return _menuHost; }
        }

        public ArtOfTest.Common.TechnologyType Technology
        {
            get
            {
                // Reports Html as its technology, while TechnologySpecific below returns false.
                return ArtOfTest.Common.TechnologyType.Html;
            }
        }

        /// <summary>
        /// Determines whether this app is only shown for a specific technology.
        /// </summary>
        public bool TechnologySpecific
        {
            get { return false; }
        }

        #endregion
    }
}
