using System;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Exceptions
{
    /// <summary>
    /// Thrown when a user performs an action that is not supported by the specified browser.
    /// </summary>
    [Serializable]
    public class UnsupportedBrowserOperationException : Exception
    {
        /// <summary>
        /// Creates new instance of <see cref="UnsupportedBrowserOperationException"/>. 
        /// </summary>
        /// <param name="browserType">The type of the browser that does not supported the specified operation.</param>
        /// <param name="operationName">The name of the operation that is invoked.</param>
        public UnsupportedBrowserOperationException(BrowserType browserType, string operationName)
            : base(string.Format("Browser type '{0}' does not support the following operation: '{1}'", browserType.ToString(), operationName))
        {

        }

        /// <summary>
        /// Constructor for deserializing the exception.
        /// </summary>
        /// <param name="info"><see cref="SerializationInfo"/>Location where object graph data is stored.</param>
        /// <param name="context"><see cref="StreamingContext"/>The contextual information about the source or destination.</param>
        protected UnsupportedBrowserOperationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }
    }
}
