/*
 * Describes a TFS repository: its server, remote path, local path, workspace name, description and
 * live Workspace. The base type's Name and Comment are aliases for WorkspaceName and Description.
 * SaveTo and LoadFrom handle only the server and remote path, plus whatever the base class stores.
 * After a save and load, the local path, workspace name, description and Workspace are therefore
 * null.
 */
using System;
using ACT = ArtOfTest.Common;
using ACSTFS = ArtOfTest.Common.TFSClient;
using AFSC = ArtOfTest.Common.SourceControl;
using AFSS = ArtOfTest.Common.Serialization;
using VC = Microsoft.TeamFoundation.VersionControl.Client;

namespace ArtOfTest.Common.TFSClient
{
    /// <summary>
    /// The TeamFoundationServer implementation of the RepositoryInfo obkect
    /// </summary>
    class TFSRepositoryInfo : AFSC.RepositoryInfo,ICloneable
    {
        /// <summary>
        /// Backing member for <see cref="ServerInfo"/>
        /// </summary>
        TFSServerInfo _serverInfo;

        string _remotePath;
        string _localPath;
        string _workspaceName;
        string _description;
        /// <summary>
        /// Holds a live workspace object assigned by code in this assembly. It is not serialized,
        /// so it must be assigned again after loading.
        /// </summary>
        VC.Workspace _workspace;


        #region internal constructors

        /// <summary>
        /// Constructs TFSRepositoryInfo object for internal uses. Users are not expcted to instantiate this object directly.
        /// </summary>
        /// <param name="server"></param>
        /// <param name="remotePath"></param>
        /// <param name="localPath"></param>
        internal TFSRepositoryInfo(TFSServerInfo server,  string remotePath, string localPath)
        {
            _serverInfo = server;
            _remotePath = remotePath;
            _localPath = localPath;
        }

        /// <summary>
        /// Builds the info from a team project. The server is identified by its URI string, and the
        /// remote path is the project's server item. The local path and workspace fields stay null.
        /// </summary>
        internal TFSRepositoryInfo(VC.TeamProject project)
        {
            _serverInfo = new TFSServerInfo(project.TeamFoundationServer.Uri.ToString());
            _remotePath = project.ServerItem;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="toCopy"></param>
        internal TFSRepositoryInfo(TFSRepositoryInfo toCopy)
        {
            // Fields are copied by reference, so a clone shares the same TFSServerInfo and
            // Workspace objects as the source; changing one of those objects changes both.
            _serverInfo = toCopy._serverInfo;
            _remotePath = toCopy._remotePath;
            _localPath = toCopy._localPath;
            _workspaceName = toCopy._workspaceName;
            _description = toCopy._description;
            _workspace = toCopy._workspace;
            // XmlBlob, a base-class member, is carried over as well, so the copy keeps the
            // source's stored XML.
            XmlBlob = toCopy.XmlBlob;
        }
        #endregion

        #region AFSC.RepositoryInfo Members

        public override string RemotePath
        {
            get { return _remotePath; }
            set { _remotePath = value; }
        }

        public override string LocalPath
        {
            get { return _localPath; }
            set { _localPath = value; }
        }

        public override AFSC.SourceControlType ServerType
        {
            // Always TFS, whatever the instance holds.
            get { return AFSC.SourceControlType.TFS; }
        }

        public override AFSC.IServerInfo ServerInfo
        {
            get
            {
                return _serverInfo;
            }
            // The cast makes assigning a non-null IServerInfo that is not a TFSServerInfo throw
            // InvalidCastException.
            protected set { _serverInfo = (TFSServerInfo)value; }
        }

        public override string Name
        {
            // Name and WorkspaceName share one field, so setting either one changes both.
            get { return WorkspaceName; }
            set { WorkspaceName = value; }
        }

        public override string Comment
        {
            get { return Description; }
            set { Description = value; }
        }

        #endregion

        public string WorkspaceName
        {
            get { return _workspaceName; }
            set { _workspaceName = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        internal VC.Workspace Workspace
        {
            get { return _workspace; }
            set { _workspace = value; }
        }

        #region Serialization

        /// <summary>
        /// Leaves every field null until LoadFrom fills them.
        /// </summary>
        public TFSRepositoryInfo() { }

        public override string RootName
        {
            get { return "TFSRepositoryInfo"; }
        }

        /// 
        /// <summary>
        /// Get the current version of this object.
        /// </summary>
        /// 
        /// <remarks>
        /// 
        /// This is useful to use along with <see cref="UpgradeFrom"/>
        /// to manage upgrading of older objects to newer ones.
        /// </remarks>
        /// 
        public override Version CurrentVersion
        {
            get
            {
                return new Version("2011.1.502.0");
            }
        }

        public override void SaveTo(AFSS.XmlStoreNode store)
        {
            // The base data is saved first. Each key written here, "Server" and "RemotePath", must
            // be read back under the same name in LoadFrom.
            base.SaveTo(store);

            store.AddValue("Server", _serverInfo);
            store.AddValue("RemotePath", _remotePath);
        }

        public override void LoadFrom(AFSS.XmlStoreNode store)
        {
            base.LoadFrom(store);

            // The server is read back as a TFSServerInfo, matching the type that SaveTo wrote.
            _serverInfo = store.GetValue<TFSServerInfo>("Server");
            _remotePath = store.GetValue<string>("RemotePath");
        }


        #endregion

        public override object Clone()
        {
            // Goes through the copy constructor, so the clone is shallow.
            return new TFSRepositoryInfo(this);
        }
    }
}
