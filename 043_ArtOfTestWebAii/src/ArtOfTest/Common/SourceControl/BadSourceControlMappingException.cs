/*
 * Declares an internal exception for bad source control mappings; each of its four constructors
 * hands its arguments to the matching Exception base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace ArtOfTest.Common.SourceControl
{
    internal class BadSourceControlMappingException : Exception
    {
        public BadSourceControlMappingException()
            : base()
        {

        }
        public BadSourceControlMappingException(string message)
            : base(message)
        {

        }
        public BadSourceControlMappingException(string message, Exception innerException)
            : base(message, innerException)
        {

        }
        /// <summary>
        /// Rebuilds the exception from serialized data; the class adds no fields, so the base
        /// constructor does all the work.
        /// </summary>
        public BadSourceControlMappingException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }
    }
}
