using System;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Exceptions
{
    /// <summary>
    /// Thrown by Log.WriteLine for an entry of type Error, after the entry is written.
    /// </summary>
    [Serializable]
    public class LogErrorException : Exception
    {
        public LogErrorException(string message)
            : base(message)
        {
        }

        protected LogErrorException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
