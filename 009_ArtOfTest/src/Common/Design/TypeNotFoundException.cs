/*
 * Exception type with three constructors, including the serialization constructor that rebuilds an
 * instance from SerializationInfo.
 */
using System;
using System.Runtime.Serialization;

namespace ArtOfTest.Common.Design
{
    public class TypeNotFoundException : Exception
    {
        public TypeNotFoundException() : base()
        {
        }

        public TypeNotFoundException(string message) : base(message)
        {
        }

        public TypeNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
