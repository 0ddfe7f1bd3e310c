namespace ArtOfTest.Common.SourceControl
{
    /// <summary>
    /// Wraps a server path and provides access to basic information about the path the server item refers to.
    /// </summary>
    public class ServerItemInfo
    {
        private string _serverPath;
        private ServerItemType _type;

        /// <summary>
        /// Constructs a new 'ServerItemInfo' object.
        /// </summary>
        /// <param name="path">As server path to wrap.</param>
        /// <param name="type">An item type.</param>
        public ServerItemInfo(string path, ServerItemType type)
        {
            _serverPath = path;
            _type = type;
        }

        /// <summary>
        /// Gets the wrapped server path.
        /// </summary>
        public string Path
        {
            get { return _serverPath; }
        }

        /// <summary>
        /// Gets the item's 'ServerItemType', telling us if this item is a file or a folder.
        /// </summary>
        public ServerItemType Type
        {
            get { return _type; }
        }

        /// <summary>
        /// Overriden ToString to return some better information.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // A path of "$/foo" gives "{ $/foo }". A null path gives "{  }".
            return "{ " + _serverPath + " }";
        }
    }
}
