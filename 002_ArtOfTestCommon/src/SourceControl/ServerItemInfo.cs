using System;

namespace ArtOfTest.Common.SourceControl
{
    /// <summary>
    /// Local representation of a source control item
    /// </summary>
    class ServerItemInfo
    {
       private string _serverPath;
       private ServerItemType _type;

        /// <summary>
        /// The path is kept as given; it is not checked or normalized.
        /// </summary>
        public ServerItemInfo(string path, ServerItemType type)
       {            
            _serverPath = path;
            _type = type;
       }

        /// <summary>
        /// Path to the item
        /// </summary>
        public string Path
        {
            get { return _serverPath; }
        }

        /// <summary>
        /// Type of the item
        /// </summary>
        public ServerItemType Type
        {
            get { return _type; }
        }

        public override string ToString()
        {
            // Shows only the path, not the item type.
            return "{ " + _serverPath + " }";
        }
    }
}
