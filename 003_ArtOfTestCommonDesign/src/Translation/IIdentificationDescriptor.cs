using System.Runtime.Serialization;

namespace ArtOfTest.Common.Design.Translation
{
    /// <summary>
    /// Interface for an identification Descriptor.
    /// </summary>
    /// <remarks>Contains information used to identify an element when it can not be identified by FindExpresion.</remarks>
    public interface IIdentificationDescriptor : IExtensibleDataObject
    {
        /// <summary>
        /// Gets the descriptor type.
        /// </summary>
        /// <value>The descriptor type.</value>
        TechnologyType TechnologyType { get; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is locked.
        /// </summary>
        /// <value>
        /// true if this instance is locked; otherwise, false.
        /// </value>
        bool IsLocked { get; set; }
    }
}
