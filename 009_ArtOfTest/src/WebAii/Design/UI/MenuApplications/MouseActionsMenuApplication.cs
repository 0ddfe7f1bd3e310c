/*
 * Menu application for mouse actions: Initialize builds one MouseActionsMain screen from the host
 * and keeps the host for the Menu property. The explicitly implemented Start returns that screen,
 * or null before Initialize. It also supplies the mouse icons and display name, allows freeze
 * mode, and reports Silverlight as its technology while TechnologySpecific is false.
 */
using System;
using ArtOfTest.Common.Surface;
using System.Windows.Media.Imaging;
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Design.UI.MenuApplications
{
    class MouseActionsMenuApplication : IWizzardApp, IMenuApplication
    {
        #region Fiels

        /// <summary>
        /// A single screen instance, shared by every Start call after Initialize.
        /// </summary>
        MouseActionsMain _main;
        IMenu _menuHost;

        #endregion

        #region IMenuApplication Members

        public void Initialize(IMenu menuHost)
        {
            _main = new MouseActionsMain(menuHost);
            _menuHost = menuHost;
        }


        public BitmapSource ApplicationIcon
        {
            get
            {
                // Creates a new BitmapImage from a relative resource path on each get; the
                // rollover icon works the same way.
                return new BitmapImage(new Uri("/ArtOfTest.WebAii.Design;Component/UI/MenuApplications/MouseActions/images/button_mouse.png", UriKind.Relative));
            }
        }

        public BitmapSource ApplicationIconRollover
        {
            get
            {
                return new BitmapImage(new Uri("/ArtOfTest.WebAii.Design;Component/UI/MenuApplications/MouseActions/images/button_mouse_on.png", UriKind.Relative));
            }
        }

        public string DisplayName
        {
            get { return "Mouse Actions"; }
        }

        #region IWizzardApp Members

        /// <summary>
        /// An explicit interface implementation, so Start can be called only through an IWizzardApp
        /// reference.
        /// </summary>
        IWizzardScreen IWizzardApp.Start()
        {
            return _main;
        }

        #endregion

        #endregion

        #region IMenuApplication Members


        public bool SupportsFreezeMode
        {
            get
            {
                // Allowed in freezemode.
                return true;
            }
        }
        public IMenu Menu
        {
            get { return _menuHost; }
        }

        public ArtOfTest.Common.TechnologyType Technology
        {
            get { return ArtOfTest.Common.TechnologyType.Silverlight; }
        }

        /// <summary>
        /// False, so the Silverlight value returned by Technology comes with a flag saying the app
        /// is not limited to one technology.
        /// </summary>
        public bool TechnologySpecific
        {
            get { return false; }
        }

        #endregion
    }
}
