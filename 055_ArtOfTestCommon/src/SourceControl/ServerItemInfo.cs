/*
 * Immutable pairing of a server path with its item type, both fixed in the constructor and exposed
 * read-only.
 */
using System;

namespace ArtOfTest.Common.SourceControl
{
    public class ServerItemInfo
    {
        private string _serverPath;
        private ServerItemType _type;

        public ServerItemInfo(string path, ServerItemType type)
        {
            _serverPath = path;
            _type = type;
        }

        public string Path
        {
            get { return _serverPath; }
        }

        public ServerItemType Type
        {
            get { return _type; }
        }

        /// <summary>
        /// Wraps the path in braces and spaces, so "$/a" gives "{ $/a }"; a null path gives "{  }"
        /// because concatenation treats null as empty.
        /// </summary>
        public override string ToString()
        {
            return "{ " + _serverPath + " }";
        }
    } 
}
