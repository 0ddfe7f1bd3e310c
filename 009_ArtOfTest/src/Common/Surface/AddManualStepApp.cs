using System;
using ArtOfTest.Common.Design.UI;

namespace ArtOfTest.Common.Surface
{
    /// <summary>
    /// Menu command that adds a manual step to the test: it asks for the step's description (EnterCommentUI in its
    /// manual step form, in the designer's modal window over the recorder's host) and hands a non-empty one to the
    /// recording manager.
    /// </summary>
    internal class AddManualStepApp : ICommandApp, IMenuApplication
    {
        private IMenu _menuHost;

        public bool Execute()
        {
            EnterCommentUI prompt = new EnterCommentUI(true);
            if (ModalWindow.Show(prompt, _menuHost.Manager.HostId) == System.Windows.Forms.DialogResult.OK
                && !String.IsNullOrEmpty(prompt.CommentText.Text))
            {
                _menuHost.Manager.AddManualStep(prompt.CommentText.Text);
            }
            return false;
        }

        public void Initialize(IMenu menuHost)
        {
            _menuHost = menuHost;
        }

        public System.Windows.Media.Imaging.BitmapSource ApplicationIcon
        {
            get { return new System.Windows.Media.Imaging.BitmapImage(new Uri(@"..\Resources\MenuApps\button08.png", UriKind.Relative)); }
        }

        public System.Windows.Media.Imaging.BitmapSource ApplicationIconRollover
        {
            get { return new System.Windows.Media.Imaging.BitmapImage(new Uri(@"..\Resources\MenuApps\button08_on.png", UriKind.Relative)); }
        }

        public string DisplayName
        {
            get { return "Add Manual Step"; }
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
