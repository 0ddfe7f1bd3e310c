using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace ArtOfTest.WebAii.Silverlight
{
    /// <summary>
    /// Represents errors that occur based on failed commands against the Silverlight DOM or visual tree.
    /// </summary>    
    [Serializable]
    [JsonObject(MemberSerialization.OptIn)]
    public class ApplicationNotReadyException : Exception
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationNotReadyException"/> class
        /// </summary>
        public ApplicationNotReadyException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationNotReadyException"/> class
        /// </summary>
        /// <param name="message">The message that describes the error</param>
        public ApplicationNotReadyException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationNotReadyException"/> class
        /// </summary>
        /// <param name="message">The message that describes the error</param>
        /// <param name="innerException">The exception that is bubbled up</param>
        public ApplicationNotReadyException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationNotReadyException"/> class
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Serialization context</param>
        public ApplicationNotReadyException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
    }

    /// <summary>
    /// Represents errors that occur based on failure to find specified DependencyProperty
    /// </summary>
    public class NoSuchPropertyException : ExecuteSilverlightCommandException
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="NoSuchPropertyException"/> class
        /// </summary>
        /// <param name="message">The message that describes the error</param>
        public NoSuchPropertyException(string message) : base(message)
        {}
        #endregion
    }
}
