/*
 * Adds a menu command that asks the host menu's Manager to locate the host's current element in
 * the DOM. Initialize stores the host, and Execute and Menu read it, so Initialize must run before
 * Execute.
 */
using System;

namespace ArtOfTest.Common.Surface
{
    internal class LocateInDomApp : ICommandApp, IMenuApplication
    {
        #region Fields (1) 

        private IMenu _menuHost;

        #endregion Fields 

        #region ICommandApp Members 

        /// <summary>
        /// Passes the Element of the host's current element to LocateInDOM and always returns
        /// false.
        /// </summary>
        public bool Execute()
        {
            _menuHost.Manager.LocateInDOM(_menuHost.CurrentElement.Element);
            return false;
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
        /// Each read builds a new BitmapImage from a relative resource path, so no image is cached
        /// between reads.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapSource ApplicationIcon
        {
            get { return new System.Windows.Media.Imaging.BitmapImage(new Uri(@"..\Resources\MenuApps\button03.png", UriKind.Relative)); }
        }

        public System.Windows.Media.Imaging.BitmapSource ApplicationIconRollover
        {
            get { return new System.Windows.Media.Imaging.BitmapImage(new Uri(@"..\Resources\MenuApps\button03_on.png", UriKind.Relative)); }
        }

        public string DisplayName
        {
            get { return "Locate in DOM"; }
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
