using ArtOfTest.Common.Serialization;
using System;
using System.Linq;

namespace ArtOfTest.Common.TFSClient
{
    /// <summary>
    /// Two instances are equal when their server names match ignoring case, so the name is the
    /// identity used wherever servers are compared or hashed.
    /// </summary>
    internal class TFSServerInfo : SourceControl.ServerInfo
    {
        string _serverName;

        public TFSServerInfo(string serverName)
        {
            _serverName = serverName;
        }

        /// <summary>
        /// Gets the servername
        /// </summary>
        public string ServerName { get { return _serverName; } }

        /// <summary>
        /// Get equality
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            TFSServerInfo serverInfo = obj as TFSServerInfo;
            // The object cast skips any == overload, so only a reference null check is made; a
            // non-TFSServerInfo argument also returns false here.
            if ((object)serverInfo == null)
                return false;

            return string.Equals(ServerName, serverInfo.ServerName,
                StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Get hasheble
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Hashing uses the same case-insensitive comparer as Equals, so names differing only
            // in case hash alike; a null name hashes to 0.
            return ServerName == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(ServerName);
        }

        /// <summary>
        /// Gets the server address
        /// </summary>
        public override string ServerAddress
        {
            get { return ServerName; }
        }

        /// <summary>
        /// Parameterless constructor leaves the name null until LoadFrom fills it.
        /// </summary>
        public TFSServerInfo()
            : base()
        {
        }
        #region XmlSerializable Members

        /// <summary>
        /// The store name for the root node.
        /// </summary>
        public override string RootName
        {
            get { return "TFSServerInfo"; }
        }

        /// <summary>
        /// The current version.
        /// </summary>
        public override Version CurrentVersion
        {
            get { return new Version("2011.1.502.0"); }
        }

        /// <summary>
        /// Serializes the properties of this server info to the specified
        /// store.
        /// </summary>
        /// <param name="store"></param>
        public override void SaveTo(XmlStoreNode store)
        {
            // The base class writes its own values first, and LoadFrom reads them back in the same
            // order before the name.
            base.SaveTo(store);
            store.AddValue("ServerName", _serverName);
        }

        /// <summary>
        /// Loads from a store.
        /// </summary>
        /// <param name="store"></param>
        public override void LoadFrom(XmlStoreNode store)
        {
            base.LoadFrom(store);
            _serverName = store.GetValue<string>("ServerName");
        }

        #endregion
    }
}
