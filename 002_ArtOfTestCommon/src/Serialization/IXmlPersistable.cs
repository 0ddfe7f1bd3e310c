using System;

namespace ArtOfTest.Common.Serialization
{
    /// <summary>
    /// This interface is put on non-control classes
    /// that may be used during the design process.
    /// </summary>
    public interface IXmlPersistable
    {
        /// <summary>
        /// Name of the XML element that holds this object's saved state.
        /// </summary>
        string RootName { get;}
        /// <summary>
        /// Current version of the schema for this class.
        /// Consumers MUST check this version before 
        /// Loading. If the version is less than the 
        /// consumer of this interface CANNOT LOAD this 
        /// revision.
        /// </summary>        
        Version CurrentVersion { get; }
        /// <summary>
        /// Saves the current object to an XmlStoreNode
        /// </summary>
        /// <param name="store">Node to save this class to.</param>
        void SaveTo(XmlStoreNode store);        
        /// <summary>
        /// Loads the object from the XmlStoreNode
        /// </summary>
        /// <param name="store">XmlStore to load the object from.</param>
        void LoadFrom(XmlStoreNode store);
        /// <summary>
        /// Read and written, so consumers can attach or replace the raw XML for this object.
        /// </summary>
        XmlBlob XmlBlob { get; set; }
    }
}
