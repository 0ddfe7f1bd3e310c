using System;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Exceptions
{
    /// <summary>
    /// Thrown when a command sent to a browser or a plug-in fails to run there.
    /// </summary>
    [Serializable]
    public class ExecuteCommandException : Exception
    {
        public ExecuteCommandException(string message)
            : base(message)
        {
        }

        public ExecuteCommandException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected ExecuteCommandException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
