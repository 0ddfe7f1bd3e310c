using System;
using System.Runtime.Serialization;

namespace ArtOfTest.Common.Serialization
{
    /// <summary>
    /// Contains exceptions related to the serialization/deserialization of XmlPersistable objects
    /// </summary>
    public class XmlPersistenceException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XmlPersistenceException"/> class.
        /// </summary>
        public XmlPersistenceException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlPersistenceException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public XmlPersistenceException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlPersistenceException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public XmlPersistenceException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlPersistenceException"/> class.
        /// </summary>
        /// <param name="info">The data that is required to serialize or deserialize an object.</param>
        /// <param name="context">Describes the source and destination of a given serialized stream.</param>
        public XmlPersistenceException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
