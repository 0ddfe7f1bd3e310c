/*
 * Raised when loading or saving stored checks fails, with a message and an inner exception.
 */
using System;

namespace Telerik.TimeoutChecks.Exceptions
{
    public class TrackingElementsException : Exception
    {
        public TrackingElementsException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
