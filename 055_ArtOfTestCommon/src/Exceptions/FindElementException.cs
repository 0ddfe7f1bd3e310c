/*
 * Serializable exception that carries only a message; the deserialization constructor restores
 * just the base state, since no extra fields exist.
 */
using System;
using System.Runtime.Serialization;

namespace ArtOfTest.Common.Exceptions
{
    [Serializable]
	public class FindElementException : Exception
	{
        public FindElementException(string message)
            : base(message)
		{
		}

        public FindElementException(SerializationInfo info, StreamingContext context)
            : base(info, context)
		{
		}
    }
}
