/*
 * Menu application for JavaScript events: the host passes itself to Initialize, which builds one
 * JavaScriptMain screen, and Start returns that same screen each time. Start returns null until
 * Initialize has run. The other members report the icons, the display name, freeze-mode support
 * and a web-only technology.
 */
using System;
using ArtOfTest.Common.Surface;
using System.Windows.Media.Imaging;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace ArtOfTest.WebAii.Design.UI.MenuApplications
{
    class JavaScriptEventsApp : IWizzardApp, IMenuApplication
    {
        /// <summary>
        /// Created once in Initialize and handed out by every Start call, so repeated starts share
        /// one screen instance.
        /// </summary>
        private JavaScriptMain _main;
        private IMenu _menuHost;

        public IWizzardScreen Start()
        {
            return _main;
        }

        public bool SupportsFreezeMode
        {
            get
            {
                // Allowed in freezemode.
                return true;
            }
        }
        public void Initialize(IMenu menuHost)
        {
            _main = new JavaScriptMain(menuHost);
            _menuHost = menuHost;
        }
        public BitmapSource ApplicationIcon
        {
            get
            {
                // A new BitmapImage is built on every get, from a relative resource path inside
                // the design assembly.
                return new BitmapImage(new Uri("/ArtOfTest.WebAii.Design;Component/UI/MenuApplications/JavascriptEvents/images/button_calljs.png", UriKind.Relative));
            }
        }

        public BitmapSource ApplicationIconRollover
        {
            get
            {
                // Rollover counterpart of ApplicationIcon, also rebuilt on each get.
                return new BitmapImage(new Uri("/ArtOfTest.WebAii.Design;Component/UI/MenuApplications/JavascriptEvents/images/button_calljs_on.png", UriKind.Relative));
            }
        }

        public string DisplayName
        {
            get { return "JavaScript Events"; }
        }

        #region IMenuApplication Members

        public IMenu Menu
        {
            get { return _menuHost; }
        }

        public ArtOfTest.Common.TechnologyType Technology
        {
            get { return ArtOfTest.Common.TechnologyType.Web; }
        }

        /// <summary>
        /// True, paired with Web from Technology, so the app reports that it is tied to that one
        /// technology.
        /// </summary>
        public bool TechnologySpecific
        {
            get { return true; }
        }

        #endregion
    }
}
