/*
 * Adds a menu command that hands the host menu's current element to the Manager's verification
 * builder. Initialize stores the host, which Execute and Menu read, so Initialize must run before
 * Execute.
 */
using System;

namespace ArtOfTest.Common.Surface
{
    internal class VerificationBuilderApp : ICommandApp, IMenuApplication
    {
        #region Fields (1) 

        private IMenu _menuHost;

        #endregion Fields 

        #region ICommandApp Members 

        /// <summary>
        /// Passes the whole CurrentElement, not just its Element, and always returns true, unlike
        /// the Locate in DOM command, which returns false.
        /// </summary>
        public bool Execute()
        {
            _menuHost.Manager.LoadVerificationBuilder(_menuHost.CurrentElement);
            return true;
        }

        #endregion

        #region IMenuApplication Members 

        public void Initialize(IMenu menuHost)
        {
            _menuHost = menuHost;
        }

        #endregion

        #region IApplication Members 

        /// <summary>
        /// Each read creates a new BitmapImage from a relative resource path, for both the normal
        /// and the rollover icon.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapSource ApplicationIcon
        {
            get { return new System.Windows.Media.Imaging.BitmapImage(new Uri(@"..\Resources\MenuApps\button_verification.png", UriKind.Relative)); }
        }

        public System.Windows.Media.Imaging.BitmapSource ApplicationIconRollover
        {
            get { return new System.Windows.Media.Imaging.BitmapImage(new Uri(@"..\Resources\MenuApps\button_verification_on.png", UriKind.Relative)); }
        }

        public string DisplayName
        {
            get { return "Build Verification"; }
        }

        public bool SupportsFreezeMode
        {
            get { return false; }
        }

        #endregion

        #region IAppPointer Members 

        public IMenu Menu
        {
            get { return _menuHost; }
        }

        public TechnologyType Technology
        {
            get { return TechnologyType.Web; }
        }

        public bool TechnologySpecific
        {
            get { return false; }
        }
        #endregion
    }
}
