using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace ArtOfTest.WebAii.Exceptions
{
    /// <summary>
    /// The exception that is thrown when there is a problem with the currently loaded DOM.
    /// Generally this exception will only be handled internally by WebAii infrastructure.
    /// </summary>
    internal class InvalidDocumentException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidDocumentException"/> class.
        /// </summary>
        public InvalidDocumentException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidDocumentException"/> class.
        /// </summary>
        /// <param name="message">The message to include in the exception.</param>
        public InvalidDocumentException(string message)
            : base(message)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidDocumentException"/> class.
        /// </summary>
        /// <param name="message">The message to include in the exception.</param>
        /// <param name="innerException">The original exception to attach to this exception</param>
        public InvalidDocumentException(string message, System.Exception innerException) : base(message, innerException)
        {

        }

        /// <summary>
        /// Creates a new exception from serialization data.
        /// </summary>
        public InvalidDocumentException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }


    }
}
