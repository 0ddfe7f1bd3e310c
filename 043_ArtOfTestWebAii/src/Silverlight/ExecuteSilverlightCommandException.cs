/*
 * Exception built from a message or from serialization data. AutomationObject.GetProperty with a
 * default value catches this type and its subclasses, and returns the default instead.
 */
using System;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight
{
    [Serializable()]
    public class ExecuteSilverlightCommandException: Exception
    {
        #region Constructors

        public ExecuteSilverlightCommandException(string message)
            : base(message)
        { }
        public ExecuteSilverlightCommandException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
        #endregion
    }
}
