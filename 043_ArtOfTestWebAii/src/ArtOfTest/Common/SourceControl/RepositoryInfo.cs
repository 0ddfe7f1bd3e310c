using ArtOfTest.Common.Design;
using ArtOfTest.Common.Serialization;
using System;

namespace ArtOfTest.Common.SourceControl
{
    /// <summary>
    /// Provides an abstract base class that allows for connecting to, and working with, source control
    /// in a generic manner. The generic members provided allow user's to work with either CVTS or
    /// Visual Studio 2005 by simply specifying the SourceControlType they want to use and calling the
    /// MakeRepositoryInfo static factory method to create a new repository.
    /// </summary>
    [Serializable]
    public abstract class RepositoryInfo : IRepositoryInfo, IXmlPersistable, ICloneable
    {
        /// <summary>
        /// Gets a 'SourceControlType' that indicates the type of this source control provider.
        /// </summary>
        public abstract SourceControlType ServerType { get; }

        /// <summary>
        /// Gets or sets a remote path that the repository should map too. SetWorkspaceRemotePath
        /// associates a workspace with a remote path on the version control server. The remote path will
        /// be created on the version control server if it does not already exist.
        /// </summary>
        public abstract string RemotePath { get; set; }

        /// <summary>
        /// Gets or sets a local path that the repository should map too. SetWorkspaceRemotePath
        /// associates a workspace with a remote path on the version control server. The remote path will
        /// be created on the version control server if it does not already exist.
        /// </summary>
        public abstract string LocalPath { get; set; }

        /// <summary>
        /// Gets the wrapped repository info for the version control provider. This allows direct access
        /// to cvts/cvts 2 features, for example, as well as allowing functionality to be added very quickly
        /// for specific providers through this common abstraction layer.
        /// </summary>
        public abstract IServerInfo ServerInfo { get; protected set; }

        /// <summary>
        /// Gets or sets the name of the repository.
        /// </summary>
        public abstract string Name { get; set; }

        /// <summary>
        /// Gets or sets the comment for the repository.
        /// </summary>
        public abstract string Comment { get; set; }

        /// <summary>
        /// Gets the root of the remote path for the workspace. For example, if a workspace's remote path
        /// maps to $/foo/bar, the RootName for that workspace will be $/..
        /// </summary>
        public abstract string RootName { get; }

        /// <summary>
        /// Gets the current version of the underlying source control provider.
        /// </summary>
        public abstract Version CurrentVersion { get; }

        /// <summary>
        /// Each provider decides how deep the copy goes.
        /// </summary>
        public abstract object Clone();

        /// <summary>
        /// Fills in only a Name or Comment that is null. Empty strings are kept as given.
        /// </summary>
        public static void SetRepositoryNameAndComment(IRepositoryInfo repo)
        {
            if (repo.Name == null)
            {
                // For user "jo" on machine "PC1", this gives "jo_PC1_WebUITestStudio".
                repo.Name = Environment.UserName + "_" + Environment.MachineName + "_WebUITestStudio";
            }

            if (repo.Comment == null)
            {
                repo.Comment = Environment.UserName + "'s WebUI Test Studio Workspace";
            }
        }

        /// <summary>
        /// Persists the specified 'source control policy' to an 'admin store'. 
        /// </summary>
        /// <param name="store">
        /// A 'refrence' to the 'store' where the 'policy' is to be 'persisted'.
        /// </param>
        public virtual void SaveTo(XmlStoreNode store)
        {
        }
        
        /// <summary>
        /// Does nothing here. Subclasses that persist state override both SaveTo and LoadFrom.
        /// </summary>
        public virtual void LoadFrom(XmlStoreNode store)
        {
        }

        /// <summary>
        /// Holds the raw XML for IXmlPersistable and is not filled by this base class.
        /// </summary>
        public XmlBlob XmlBlob { get; set; }
    }
}
