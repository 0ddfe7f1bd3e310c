using System;
using ArtOfTest.Common.Serialization;

namespace ArtOfTest.Common.SourceControl
{
    /// <summary>
    /// Provides an abstract base class that allows for connecting to, and working with, source control
    /// in a generic manner. The generic members provided allow user's to work with either CVTS or
    /// Visual Studio 2005 by simply specifying the SourceControlType they want to use and calling the
    /// MakeServerInfo static factory method to create a new repository.
    /// </summary>
    [Serializable]
    public abstract class ServerInfo : IServerInfo, IXmlPersistable
    {
        /// <summary>
        /// Gets the server name.
        /// </summary>
        public abstract string ServerAddress { get; }

        /// <summary>
        /// Gets the root name of the source control repository that this 'ServerInfo' object is for, eg. '$/'.
        /// </summary>
        public abstract string RootName { get; }

        /// <summary>
        /// Gets the current version of the underlying source control provider.
        /// </summary>
        public abstract Version CurrentVersion { get; }


        /// <summary>
        /// Does nothing here. Providers override this to persist their connection settings.
        /// </summary>
        public virtual void SaveTo(XmlStoreNode store)
        {
        }

        public virtual void LoadFrom(XmlStoreNode store)
        {
        }

        /// <summary>
        /// Raw XML storage required by IXmlPersistable. This base class never reads or writes it.
        /// </summary>
        public XmlBlob XmlBlob { get; set; }
    }
}
