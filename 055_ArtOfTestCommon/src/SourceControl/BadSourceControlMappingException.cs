/*
 * Defines an internal exception for a bad source control mapping; each constructor passes its
 * message, inner exception or serialization data straight to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace ArtOfTest.Common.SourceControl
{
	class BadSourceControlMappingException : Exception
	{
		public BadSourceControlMappingException()
		{
		}

		public BadSourceControlMappingException(string message) : base(message)
		{
		}

		public BadSourceControlMappingException(string message, Exception innerException) : base(message, innerException)
		{
		}

        /// <summary>
        /// Serialization constructor: rebuilds the exception's state from SerializationInfo.
        /// </summary>
        public BadSourceControlMappingException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
