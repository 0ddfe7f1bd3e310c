using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace ArtOfTest.WebAii.Exceptions
{
    /// <summary>
    /// Indicates a particular operation is not supported in non-interactive mode.
    /// </summary>
    [Serializable]
    public class UnsupportedNonInteractiveOperationException : Exception
    {
        /// <summary>
        /// <see cref="UnsupportedNonInteractiveOperationException(string)"/>
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public UnsupportedNonInteractiveOperationException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Creates a new exception with a message and an inner exception.
        /// </summary>
        /// <param name="message">The message that describes the error. </param>
        /// <param name="innerException">The original exception to attach to this exception </param>
        public UnsupportedNonInteractiveOperationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Protected constructor for serializing / deserializing the exception.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Stream context.</param>
        protected UnsupportedNonInteractiveOperationException(SerializationInfo info,
                                                              StreamingContext context)
            : base(info,
                   context)
        {
        }
    }
}
