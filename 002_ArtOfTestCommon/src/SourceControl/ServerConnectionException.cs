using System;
using System.Runtime.Serialization;

namespace ArtOfTest.Common.SourceControl
{
    /// <summary>
    /// The exception that is thrown when a server is unavailable or unacessable based on 
    /// configuration mismatch
    /// </summary>
    public class ServerConnectionException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ServerConnectionException"/> class.
        /// </summary>
        public ServerConnectionException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerConnectionException"/> class
        /// with a user defined message.
        /// </summary>
        /// <param name="message">The message.</param>
        public ServerConnectionException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerConnectionException"/> class
        /// with a user defined message and the exception that was the cause of this exception.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">
        /// The exception that is the cause of the current exception, 
        /// or <langword>null</langword> if no inner exception is specified.
        /// </param>
        public ServerConnectionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerConnectionException"/> class
        /// with a <see cref="SerializationInfo"/> object and <see cref="StreamingContext"/>
        /// </summary>
        /// <param name="info">
        /// The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.
        /// </param>
        /// <param name="context">
        /// The <see cref="StreamingContext"/> that contains contextual information about the source or destination.
        /// </param>
        public ServerConnectionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
