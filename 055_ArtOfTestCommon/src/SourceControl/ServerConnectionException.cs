/*
 * Public exception for server connection failures, with the standard four constructors forwarding
 * to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace ArtOfTest.Common.SourceControl
{
	public class ServerConnectionException : Exception
	{
		public ServerConnectionException()
		{
		}

		public ServerConnectionException(string message) : base(message)
		{
		}

		public ServerConnectionException(string message, Exception innerException) : base(message, innerException)
		{
		}

        /// <summary>
        /// Serialization constructor: rebuilds the exception's state from SerializationInfo.
        /// </summary>
        public ServerConnectionException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
	}
}
