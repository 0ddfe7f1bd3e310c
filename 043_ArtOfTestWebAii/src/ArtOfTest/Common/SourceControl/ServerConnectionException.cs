using System;
using System.Runtime.Serialization;

namespace ArtOfTest.Common.SourceControl
{
    /// <summary>
    /// Provides an exception that is thrown when an error occurs attempting to connect to a source control server.
    /// </summary>
    public class ServerConnectionException : Exception
    {
        /// <summary>
        /// Constructs a new 'ServerConnectionException'.
        /// </summary>
        public ServerConnectionException()
            : base()
        {

        }

        /// <summary>
        /// Constructs a new 'ServerConnectionException'.
        /// </summary>
        /// <param name="message">A message to pass to the exception.</param>
        public ServerConnectionException(string message)
            : base(message)
        {

        }

        /// <summary>
        /// Constructs a new 'ServerConnectionException'.
        /// </summary>
        /// <param name="message">A message to pass to the exception.</param>
        /// <param name="innerException">An inner exception to pass to the constructor.</param>
        public ServerConnectionException(string message, Exception innerException)
            : base(message, innerException)
        {

        }

        /// <summary>
        /// Constructs a new 'ServerConnectionException'.
        /// </summary>
        /// <param name="info">Information about the serialized bits of the exception.</param>
        /// <param name="context">Context on how to serialize the exception.</param>
        public ServerConnectionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }
    }
}
