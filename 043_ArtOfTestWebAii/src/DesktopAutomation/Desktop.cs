/*
 * Defines three sealed, serializable exception types for desktop automation: an app id that cannot
 * be found, an invalid element, and a property name that is not supported. Each has the standard
 * set of constructors. The first and third build their message from the id or property name they
 * are given.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.DesktopAutomation.Controls;

namespace ArtOfTest.WebAii.DesktopAutomation
{
    [Serializable()]
    public sealed class InvalidAppException : Exception
    {
        public InvalidAppException() { ; }
        /// <summary>
        /// String concatenation turns a null id into an empty string, so the message still forms.
        /// </summary>
        public InvalidAppException(string appUserModelId)
            : base("Could not find app with id: " + appUserModelId + ".") { ; }

        public InvalidAppException(string appUserModelId, Exception innerException)
            : base("Could not find app with id: " + appUserModelId + ".", innerException) { ; }

        /// <summary>
        /// Private because the class is sealed; the serialization runtime calls it to restore the
        /// exception from its stored data.
        /// </summary>
        private InvalidAppException(SerializationInfo info, StreamingContext context)
            : base(info, context) { ; }
    }

    [Serializable()]
    public sealed class InvalidElementException : Exception
    {
        public InvalidElementException() { ; }
        public InvalidElementException(string message) : base(message) { ; }
        public InvalidElementException(string message, Exception innerException) : base(message, innerException) { ; }

        private InvalidElementException(SerializationInfo info, StreamingContext context) : base(info, context) { ; }
    }

    [Serializable()]
    public sealed class UnsupportedPropertyException : Exception
    {
        public UnsupportedPropertyException() { ; }
        public UnsupportedPropertyException(string propertyName)
            : base("The '" + propertyName + "' is not a supported property.") { ; }

        public UnsupportedPropertyException(string propertyName, Exception innerException)
            : base("The '" + propertyName + "' is not a supported property.", innerException) { ; }

        private UnsupportedPropertyException(SerializationInfo info, StreamingContext context)
            : base(info, context) { ; }
    }
}
