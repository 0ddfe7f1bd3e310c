/*
 * A menu application that opens the verification builder for the menu's current element.
 * Initialize stores the menu host, and Execute must come after it because Execute reads the host's
 * manager and current element; Execute always reports success. Each read of an icon creates a new
 * BitmapImage from a relative resource path. It declares web technology while reporting that it is
 * neither technology specific nor able to support freeze mode.
 */
using System;
using System.Windows.Media.Imaging;
using ArtOfTest.Common.Design;
using System.Windows;

namespace ArtOfTest.Common.Surface
{
    internal class VerificationBuilderApp : ICommandApp, IMenuApplication
    {
        IMenu _menuHost;

        public bool Execute()
        {
            _menuHost.Manager.LoadVerificationBuilder(_menuHost.CurrentElement);
            return true;
        }

        public void Initialize(IMenu menuHost)
        {
            _menuHost = menuHost;
        }

        public BitmapSource ApplicationIcon
        {
            get { return new BitmapImage(new Uri(@"..\Resources\MenuApps\button_verification.png", UriKind.Relative)); }
        }

        public BitmapSource ApplicationIconRollover
        {
            get { return new BitmapImage(new Uri(@"..\Resources\MenuApps\button_verification_on.png", UriKind.Relative)); }
        }
        
        public string DisplayName
        {
            get { return "Build Verification"; }
        }

        public IMenu Menu
        {
            get { return _menuHost; }
        }

        public bool SupportsFreezeMode
        {
            get { return false; }
        }

        public TechnologyType Technology
        {
            get { return TechnologyType.Web; }
        }

        public bool TechnologySpecific
        {
            get { return false; }
        }
    }
}
