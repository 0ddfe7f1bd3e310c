using System;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Exceptions
{
    /// <summary>
    /// Represent an exception related to processing images for the find by image feature
    /// </summary>
    public class FindByImageException : Exception
    {
        /// <summary>
        /// <see cref="FindByImageException(string)"/>
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public FindByImageException(string message) : base(message)
        {

        }
    }
}
