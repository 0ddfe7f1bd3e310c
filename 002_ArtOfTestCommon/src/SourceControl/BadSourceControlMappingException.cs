using System;
using System.Runtime.Serialization;

namespace ArtOfTest.Common.SourceControl
{
    /// <summary>
    /// The exception that is thrown when a source sontrol operation occurs
    /// and a workspace/project mapping does not exist
    /// </summary>
    class BadSourceControlMappingException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BadSourceControlMappingException"/> class.
        /// </summary>
        public BadSourceControlMappingException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BadSourceControlMappingException"/> class
        /// with a user defined message.
        /// </summary>
        /// <param name="message">The message.</param>
        public BadSourceControlMappingException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BadSourceControlMappingException"/> class
        /// with a user defined message and the exception that was the cause of this exception.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">
        /// The exception that is the cause of the current exception, 
        /// or <langword>null</langword> if no inner exception is specified.
        /// </param>
        public BadSourceControlMappingException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BadSourceControlMappingException"/> class
        /// with a <see cref="SerializationInfo"/> object and <see cref="StreamingContext"/>
        /// </summary>
        /// <param name="info">
        /// The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.
        /// </param>
        /// <param name="context">
        /// The <see cref="StreamingContext"/> that contains contextual information about the source or destination.
        /// </param>
        public BadSourceControlMappingException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
