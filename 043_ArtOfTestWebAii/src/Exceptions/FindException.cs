using System;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Exceptions.ErrorData;

namespace ArtOfTest.WebAii.Exceptions
{
    /// <summary>
    /// Thrown when an element that was found before cannot be found again.
    /// </summary>
    [Serializable]
    public class FindException : Exception
    {
        public FindException(FindError error)
            : base(error.ToString())
        {
            Error = error;
        }

        protected FindException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public FindError Error { get; private set; }
    }
}
