/*
 * Wraps one path in a source control repository for the tree view, holding the repository, its
 * server path and a local path filled in later.
 */
namespace ArtOfTest.WebAii.Design.UI.SourceControl
{
    using ArtOfTest.Common.SourceControl;
    using Telerik.Windows.Controls;

    internal class ServerItem
    {
        private IRepositoryInfo _repo;
        private string _serverPath;
        private string _localPath;

        public ServerItem(IRepositoryInfo repo, string path)
        {
            _repo = repo;
            _serverPath = path;
        }

        public IRepositoryInfo Repository
        {
            get { return _repo; }
        }

        public virtual string Path
        {
            get { return _serverPath; }
        }

        public virtual string LocalPath
        {
            get { return _localPath; }
            internal set { _localPath = value; }
        }

        public virtual string FriendlyName
        {
            // Takes the last segment after "/": "$/Proj/Tests" gives "Tests". A path without "/"
            // is returned whole, since LastIndexOf gives -1.
            get { return _serverPath.Substring(_serverPath.LastIndexOf('/') + 1); }
        }

        /// <summary>
        /// Called for each prepared tree row; the base does nothing, and as a virtual method it can
        /// be overridden.
        /// </summary>
        internal virtual void ItemPrepared(ISourceControl server, RadTreeViewItem treeViewItem)
        {
            
        }

        public override string ToString()
        {
          return "{ " + FriendlyName + " }";
        }
    }
}
