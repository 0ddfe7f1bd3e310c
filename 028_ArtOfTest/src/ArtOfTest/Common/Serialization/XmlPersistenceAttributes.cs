using System;

namespace ArtOfTest.Common.Serialization
{
    /// <summary>
    /// Marks a field or property as a persisted value.
    /// This attribute can be used, for example, to mark fields
    /// or properites that cannot be written to because they are readonly
    /// or private. For non-marked properties (i.e. public value types) simple
    /// XML elements with attributes are used.
    /// </summary>
    public class XmlPersistedAttribute : Attribute
    {
        /// <summary>
        /// Carries no data. PersistDataMemberProperties skips properties that bear it, even when
        /// they also have DataMember.
        /// </summary>
        public XmlPersistedAttribute()
        {
        }
    }

    /// <summary>
    /// An exception that is thrown when an IXmlPersistable
    /// object is unable to successfully complete a save or load.
    /// </summary>
    public class XmlPersistenceException : Exception
    {
        /// <summary>
        /// Thrown by the XmlStore read methods, which wrap every load failure and keep the original
        /// as the inner exception.
        /// </summary>
        public XmlPersistenceException()
        {
        }

        public XmlPersistenceException(string message)
            : base(message)
        {
        }

        public XmlPersistenceException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Constructor used by runtime serialization to rebuild the exception.
        /// </summary>
        public XmlPersistenceException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
