using System;
using ArtOfTest.Common.Serialization;

namespace ArtOfTest.Common.SourceControl
{
    /// <summary>
    /// Represents all of the data needed to describe a Visual TFS remote server.
    /// </summary>
    abstract class ServerInfo : IXmlPersistable
    {
        /// <summary>
        /// Derived plugin types supply this value; the base class defines no storage for it.
        /// </summary>
        public abstract string ServerAddress { get; }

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
        /// Saves to TFS specific data to the provided XmlStoreNode.
        /// </summary>
        /// <param name="store">The XmlStoreNode to save to.</param>
        public virtual void SaveTo(XmlStoreNode store)
        {
        }
		
        /// <summary>
        /// Loads the TFS specific data from the provided XmlStoreNode
        /// </summary>
        /// <param name="store">The XmlStoreNode to load from.</param>
        public virtual void LoadFrom(XmlStoreNode store)
        {
        }

        /// <summary>
        /// Filled by the store with elements that LoadFrom could not map, and written back on save.
        /// </summary>
        public XmlBlob XmlBlob { get; set; }
        #endregion
    }
}
