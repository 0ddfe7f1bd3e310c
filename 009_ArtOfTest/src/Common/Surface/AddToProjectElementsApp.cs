using System;

namespace ArtOfTest.Common.Surface
{
    /// <summary>
    /// Menu command that adds the current element to the project's elements (the element explorer) as an
    /// independent element of its default type, through the recording manager.
    /// </summary>
    internal class AddToProjectElementsApp : ICommandApp, IMenuApplication
    {
        private IMenu _menuHost;

        public bool Execute()
        {
            _menuHost.Manager.AddIndependentElement(_menuHost.CurrentElement.Element, null);
            return false;
        }

        public void Initialize(IMenu menuHost)
        {
            _menuHost = menuHost;
        }

        public System.Windows.Media.Imaging.BitmapSource ApplicationIcon
        {
            get { return new System.Windows.Media.Imaging.BitmapImage(new Uri(@"..\Resources\MenuApps\button01.png", UriKind.Relative)); }
        }

        public System.Windows.Media.Imaging.BitmapSource ApplicationIconRollover
        {
            get { return new System.Windows.Media.Imaging.BitmapImage(new Uri(@"..\Resources\MenuApps\button01_on.png", UriKind.Relative)); }
        }

        public string DisplayName
        {
            get { return "Add to Project Elements"; }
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
