using System;
using ArtOfTest.Common.Serialization;

namespace ArtOfTest.Common.SourceControl
{
    /// <summary>
    /// Represents all of the data needed to describe a Visual TFS remote repository path and a corresponding local path.
    /// </summary>
    abstract class RepositoryInfo : IXmlPersistable, ICloneable
    {
        /// <summary>
        /// Get the type of server this is describing
        /// </summary>
        public abstract SourceControlType ServerType { get; }

        /// <summary>
        /// Gets the remote server repository path.
        /// </summary>
        /// <value>The remote repository path.</value>
        public abstract string RemotePath { get; set; }

        /// <summary>
        /// Gets the local disk repository path.
        /// </summary>
        /// <value>The local repository path.</value>
        public abstract string LocalPath { get; set; }

        /// <summary>
        /// Gets the <see cref="ServerInfo"/> that describes the remote server that contains the repository.
        /// </summary>
        /// <value>The server.</value>
        public abstract ServerInfo ServerInfo { get; }

        /// <summary>
        /// Gets or sets the unique name for this TFSVC repository object.
        /// </summary>
        /// <value>The name of the repository.</value>
        public abstract string Name { get; set; }

        /// <summary>
        /// Gets or sets an optional comment for this TFSVC repository object.
        /// </summary>
        /// <value>This repository's comment.</value>
        public abstract string Comment { get; set; }

        #region IXmlPersistable Members

        /// <summary>
        /// Gets the XML root name.
        /// </summary>
        /// <value>The XML root name.</value>
        public abstract string RootName { get; }

        /// <summary>
        /// Gets the current version.
        /// </summary>
        /// <value>The current version.</value>
        public abstract Version CurrentVersion { get; }


        /// <summary>
        /// Creates a new RepositoryInfo object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public abstract object Clone();

        /// <summary>
        /// Sets the repositor name and comment based on the current user and machine
        /// when they are not already set.
        /// </summary>
        /// <param name="repo">The RepositoryInfo object to set.</param>
        public static void SetRepositoryNameAndComment(RepositoryInfo repo)
        {
            // Only null values are filled in; empty strings are kept. The generated name combines
            // the current user and machine name.
            if (repo.Name == null)
                repo.Name = string.Format("{0}_{1}_WebUITestStudio",
                     Environment.UserName, Environment.MachineName);
            // The comment is set independently of the name, so a preset name still gets a default
            // comment.
            if (repo.Comment == null)
                repo.Comment = string.Format("{0}'s WebUI Test Studio Workspace", Environment.UserName);
        }

        /// <summary>
        /// Saves to the specified store.
        /// </summary>
        /// <param name="store">The XmlBaseStore to save to.</param>
        public virtual void SaveTo(XmlStoreNode store)
        {
        }
	
        /// <summary>
        /// Loads from the specified store.
        /// </summary>
        /// <param name="store">The XmlBaseStore to load from.</param>
        public virtual void LoadFrom(XmlStoreNode store)
        {
        }

        /// <summary>
        /// Gets or sets the XML blob.
        /// </summary>
        /// <value>The XML blob.</value>
        public XmlBlob XmlBlob { get; set; }
        #endregion
    }
}
