using System;

namespace ArtOfTest.Common.Surface
{
    /// <summary>
    /// What the element menu's commands written for this assembly (AddToProjectElementsApp, AddManualStepApp) share:
    /// the menu host kept from Initialize, the icon pair of the menu resources by name (the rollover one ending in
    /// "_on"), freeze mode, and the web technology for every technology.
    /// </summary>
    internal abstract class MenuCommandApp : ICommandApp, IMenuApplication
    {
        private IMenu _menuHost;

        private readonly string _iconName;

        private readonly string _displayName;

        protected MenuCommandApp(string iconName, string displayName)
        {
            _iconName = iconName;
            _displayName = displayName;
        }

        public abstract bool Execute();

        public void Initialize(IMenu menuHost)
        {
            _menuHost = menuHost;
        }

        public System.Windows.Media.Imaging.BitmapSource ApplicationIcon
        {
            get { return new System.Windows.Media.Imaging.BitmapImage(new Uri(@"..\Resources\MenuApps\" + _iconName + ".png", UriKind.Relative)); }
        }

        public System.Windows.Media.Imaging.BitmapSource ApplicationIconRollover
        {
            get { return new System.Windows.Media.Imaging.BitmapImage(new Uri(@"..\Resources\MenuApps\" + _iconName + "_on.png", UriKind.Relative)); }
        }

        public string DisplayName
        {
            get { return _displayName; }
        }

        public bool SupportsFreezeMode
        {
            get { return true; }
        }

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
    }
}
